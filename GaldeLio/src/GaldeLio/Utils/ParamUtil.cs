/*
 * Reads and copies Revit parameter values by storage type. ParamValueToStr turns one parameter
 * into text. SetParameters walks a target set and calls SetParameter for each parameter.
 * SetParameter finds the first source parameter with the same definition name and copies its value
 * through the matching typed Set overload.
 */
using System;
using Autodesk.Revit.DB;

namespace GaldeLio.Utils
{
    public class ParamUtil
    {
        public static string ParamValueToStr(
          Parameter param)
        {

            if (param.StorageType == StorageType.Double)
                return param.AsDouble().ToString();

            if (param.StorageType == StorageType.ElementId)
                return param.AsElementId().ToString();

            if (param.StorageType == StorageType.Integer)
                return param.AsInteger().ToString();

            if (param.StorageType == StorageType.String)
                return param.AsString();

            // Any storage type other than the four handled ones asserts in debug builds and yields
            // an empty string.
            System.Diagnostics.Debug.Assert(false);
            return string.Empty;
        }

        public static void SetParameters(ParameterSet parameterSetToSet, ParameterSet parameterSet)
        {
            foreach (Parameter parameterToSet in parameterSetToSet)
            {
                SetParameter(parameterToSet, parameterSet);
            }
        }

        public static void SetParameter(Parameter parameterToSet, ParameterSet parameterSet)
        {
            foreach (Parameter parameter in parameterSet)
            {
                // Matching is by definition name only, so the source's storage type picks the Set
                // overload. A name with no match leaves the target unchanged.
                if (parameter.Definition.Name == parameterToSet.Definition.Name)
                {
                    switch (parameter.StorageType)
                    {

                        case StorageType.Double:
                            parameterToSet.Set(parameter.AsDouble());
                            break;

                        case StorageType.ElementId:
                            parameterToSet.Set(parameter.AsElementId());
                            break;

                        case StorageType.Integer:
                            parameterToSet.Set(parameter.AsInteger());
                            break;

                        case StorageType.String:
                            parameterToSet.Set(parameter.AsString());
                            break;
                    }

                    // Stops at the first name match, so later source parameters with the same name
                    // are ignored.
                    break;
                }
            }
        }
    }
}
