/*
 * Holds static fields shared by every form for the life of the running process, including the
 * current library name, the central store path and several Hashtable lookups for secondary
 * libraries.
 */
using System.Collections;

namespace CalroNor.Ltd
{
    public static class Variables
    {
        public static string currentLibName;
        public static string centralFileStorePath;
        public static string submitLibName;
        public static bool isCentral;
        /// <summary>
        /// Starts true; WhatNext sets it to false when its box is ticked.
        /// </summary>
        public static bool showWhatsNext = true;
        public static Hashtable downloadsHash = new Hashtable();
        public static Hashtable secondaryDownloadsHashDownloadValue = new Hashtable();
        public static Hashtable secondaryLibLocation = new Hashtable();
        public static Hashtable secondaryLibReadOnly = new Hashtable();
        public static Hashtable secondaryLibType = new Hashtable();
        public static Hashtable secondaryLibIsLoaded = new Hashtable();
        public static Hashtable secondaryLibIsAvailable = new Hashtable();
    }
}
