/*
 * Holds a settable name string and a Revit ElementId together. ToString returns only the name, so
 * a list that displays items by ToString shows the name and keeps the Id with it.
 */
using System;
using Autodesk.Revit.DB;

namespace GaldeLio.Utils
{
   class StrElementIdPair
   {
      private String m_name;
      private ElementId m_elemId;

      public StrElementIdPair(String nameStr, ElementId id)
      {
         m_name = nameStr;
         m_elemId = id;
      }

      public String Name
      {
         get
         {
            return m_name;
         }
         set
         {
            m_name = value;
         }
      }

      public ElementId Id
      {
         get
         {
            return m_elemId;
         }
         set
         {
            m_elemId = value;
         }
      }

      /// <summary>
      /// Returns null when the pair was built with a null name.
      /// </summary>
      public override string ToString()
      {
         return m_name;
      }
   }
}
