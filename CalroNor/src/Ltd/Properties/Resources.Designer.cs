namespace CalroNor.Ltd.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalroNor.Ltd.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            object obj = ResourceManager.GetObject(name, resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }

        public static global::System.Drawing.Bitmap _0stars { get { return GetBitmap("_0stars"); } }
        public static global::System.Drawing.Bitmap _1stars { get { return GetBitmap("_1stars"); } }
        public static global::System.Drawing.Bitmap _2stars { get { return GetBitmap("_2stars"); } }
        public static global::System.Drawing.Bitmap _3stars { get { return GetBitmap("_3stars"); } }
        public static global::System.Drawing.Bitmap _4stars { get { return GetBitmap("_4stars"); } }
        public static global::System.Drawing.Bitmap _5stars { get { return GetBitmap("_5stars"); } }
        public static global::System.Drawing.Bitmap Add_File { get { return GetBitmap("Add_File"); } }
        public static global::System.Drawing.Bitmap Add_File1 { get { return GetBitmap("Add_File1"); } }
        public static global::System.Drawing.Bitmap AddFiles { get { return GetBitmap("AddFiles"); } }
        public static global::System.Drawing.Bitmap AddFiles_Down { get { return GetBitmap("AddFiles_Down"); } }
        public static global::System.Drawing.Bitmap AddFiles_Over { get { return GetBitmap("AddFiles_Over"); } }
        public static global::System.Drawing.Bitmap AddFiles1 { get { return GetBitmap("AddFiles1"); } }
        public static global::System.Drawing.Bitmap AddFolders { get { return GetBitmap("AddFolders"); } }
        public static global::System.Drawing.Bitmap AddFolders_Down { get { return GetBitmap("AddFolders-Down"); } }
        public static global::System.Drawing.Bitmap AddFolders_Over { get { return GetBitmap("AddFolders-Over"); } }
        public static global::System.Drawing.Bitmap AddGroup { get { return GetBitmap("AddGroup"); } }
        public static global::System.Drawing.Bitmap AddGroup_Down { get { return GetBitmap("AddGroup_Down"); } }
        public static global::System.Drawing.Bitmap AddGroup_Over { get { return GetBitmap("AddGroup_Over"); } }
        public static global::System.Drawing.Bitmap AddGroup1 { get { return GetBitmap("AddGroup1"); } }
        public static global::System.Drawing.Bitmap AddSGroup { get { return GetBitmap("AddSGroup"); } }
        public static global::System.Drawing.Bitmap AddSGroup_Down { get { return GetBitmap("AddSGroup_Down"); } }
        public static global::System.Drawing.Bitmap AddSGroup_Over { get { return GetBitmap("AddSGroup_Over"); } }
        public static global::System.Drawing.Bitmap AddSGroup1 { get { return GetBitmap("AddSGroup1"); } }
        public static global::System.Drawing.Bitmap AdvancedSearch { get { return GetBitmap("AdvancedSearch"); } }
        public static global::System.Drawing.Bitmap AdvancedSearch_Down { get { return GetBitmap("AdvancedSearch-Down"); } }
        public static global::System.Drawing.Bitmap AdvancedSearch_Over { get { return GetBitmap("AdvancedSearch-Over"); } }
        public static global::System.Drawing.Bitmap AllPending_10x13 { get { return GetBitmap("AllPending_10x13"); } }
        public static global::System.Drawing.Bitmap ApplyFilters { get { return GetBitmap("ApplyFilters"); } }
        public static global::System.Drawing.Bitmap ApplyFilters_Down { get { return GetBitmap("ApplyFilters_Down"); } }
        public static global::System.Drawing.Bitmap ApplyFilters_Over { get { return GetBitmap("ApplyFilters_Over"); } }
        public static global::System.Drawing.Bitmap ApplyFilters1 { get { return GetBitmap("ApplyFilters1"); } }
        public static global::System.Drawing.Bitmap Approved { get { return GetBitmap("Approved"); } }
        public static global::System.Drawing.Bitmap AwaitingApproval { get { return GetBitmap("AwaitingApproval"); } }
        public static global::System.Drawing.Bitmap Button_Cancel_91x23 { get { return GetBitmap("Button_Cancel_91x23"); } }
        public static global::System.Drawing.Bitmap Button_Cancel_Active_91x23 { get { return GetBitmap("Button_Cancel_Active_91x23"); } }
        public static global::System.Drawing.Bitmap Button_Cancel_Active_91x231 { get { return GetBitmap("Button_Cancel_Active_91x231"); } }
        public static global::System.Drawing.Bitmap Button_Cancel_Down_91x23 { get { return GetBitmap("Button_Cancel_Down_91x23"); } }
        public static global::System.Drawing.Bitmap Button_Cancel_Down_91x231 { get { return GetBitmap("Button_Cancel_Down_91x231"); } }
        public static global::System.Drawing.Bitmap ClearSearch { get { return GetBitmap("ClearSearch"); } }
        public static global::System.Drawing.Bitmap ClearSearch1 { get { return GetBitmap("ClearSearch1"); } }
        public static global::System.Drawing.Bitmap ClosedRoot_10x13 { get { return GetBitmap("ClosedRoot_10x13"); } }
        public static global::System.Drawing.Bitmap CalroNor_logo { get { return GetBitmap("CalroNor_logo"); } }
        public static global::System.Drawing.Bitmap CS_Logo { get { return GetBitmap("CS_Logo"); } }
        public static global::System.Drawing.Bitmap DownloadSelected { get { return GetBitmap("DownloadSelected"); } }
        public static global::System.Drawing.Bitmap DownloadSelected_Down { get { return GetBitmap("DownloadSelected_Down"); } }
        public static global::System.Drawing.Bitmap DownloadSelected_Down1 { get { return GetBitmap("DownloadSelected_Down1"); } }
        public static global::System.Drawing.Bitmap DownloadSelected_Over { get { return GetBitmap("DownloadSelected_Over"); } }
        public static global::System.Drawing.Bitmap DownloadSelected_Over1 { get { return GetBitmap("DownloadSelected_Over1"); } }
        public static global::System.Drawing.Bitmap DownloadSelected1 { get { return GetBitmap("DownloadSelected1"); } }
        public static global::System.Drawing.Bitmap DragAndDrop_158x48 { get { return GetBitmap("DragAndDrop_158x48"); } }
        public static global::System.Drawing.Bitmap EditInRevit { get { return GetBitmap("EditInRevit"); } }
        public static global::System.Drawing.Bitmap EditInRevit_Down { get { return GetBitmap("EditInRevit_Down"); } }
        public static global::System.Drawing.Bitmap EditInRevit_Over { get { return GetBitmap("EditInRevit_Over"); } }
        public static global::System.Drawing.Bitmap EditInRevit_Over1 { get { return GetBitmap("EditInRevit_Over1"); } }
        public static global::System.Drawing.Bitmap ExpandRoot_14x9 { get { return GetBitmap("ExpandRoot_14x9"); } }
        public static global::System.Drawing.Bitmap Extract_family_info { get { return GetBitmap("Extract-family-info"); } }
        public static global::System.Drawing.Bitmap ExtractFam { get { return GetBitmap("ExtractFam"); } }
        public static global::System.Drawing.Bitmap Filter { get { return GetBitmap("Filter"); } }
        public static global::System.Drawing.Bitmap FilterCatVersion { get { return GetBitmap("FilterCatVersion"); } }
        public static global::System.Drawing.Bitmap Go_Button_r1 { get { return GetBitmap("Go_Button_r1"); } }
        public static global::System.Drawing.Bitmap Go_Button_s { get { return GetBitmap("Go_Button_s"); } }
        public static global::System.Drawing.Bitmap Go_Button_s1 { get { return GetBitmap("Go_Button_s1"); } }
        public static global::System.Drawing.Bitmap Groups_10x13 { get { return GetBitmap("Groups_10x13"); } }
        public static global::System.Drawing.Bitmap Hazard { get { return GetBitmap("Hazard"); } }
        public static global::System.Drawing.Bitmap Home { get { return GetBitmap("Home"); } }
        public static global::System.Drawing.Bitmap HowToVideos_100x10 { get { return GetBitmap("HowToVideos_100x10"); } }
        public static global::System.Drawing.Bitmap HowToVideos_Down_100x100 { get { return GetBitmap("HowToVideos_Down_100x100"); } }
        public static global::System.Drawing.Bitmap HowToVideos_Over_100x100 { get { return GetBitmap("HowToVideos_Over_100x100"); } }
        public static global::System.Drawing.Bitmap HowToVideos_Over_100x1001 { get { return GetBitmap("HowToVideos_Over_100x1001"); } }
        public static global::System.Drawing.Bitmap ManageGroups { get { return GetBitmap("ManageGroups"); } }
        public static global::System.Drawing.Bitmap ManageGroups_Down { get { return GetBitmap("ManageGroups_Down"); } }
        public static global::System.Drawing.Bitmap ManageGroups_Over { get { return GetBitmap("ManageGroups_Over"); } }
        public static global::System.Drawing.Bitmap MenuStrip { get { return GetBitmap("MenuStrip"); } }
        public static global::System.Drawing.Bitmap MenuStrip1 { get { return GetBitmap("MenuStrip1"); } }
        public static global::System.Drawing.Bitmap Newsfeed_bkgnd_530x136 { get { return GetBitmap("Newsfeed-bkgnd-530x136"); } }
        public static global::System.Drawing.Bitmap OpenInRevit { get { return GetBitmap("OpenInRevit"); } }
        public static global::System.Drawing.Bitmap OpenInRevit_Down { get { return GetBitmap("OpenInRevit_Down"); } }
        public static global::System.Drawing.Bitmap OpenInRevit_Over { get { return GetBitmap("OpenInRevit_Over"); } }
        public static global::System.Drawing.Bitmap OpenInRevit1 { get { return GetBitmap("OpenInRevit1"); } }
        public static global::System.Drawing.Bitmap OptionsBar_Background { get { return GetBitmap("OptionsBar_Background"); } }
        public static global::System.Drawing.Bitmap Preview_DropShadow { get { return GetBitmap("Preview_DropShadow"); } }
        public static global::System.Drawing.Bitmap QuickStart { get { return GetBitmap("QuickStart"); } }
        public static global::System.Drawing.Bitmap QuickStart_85x85 { get { return GetBitmap("QuickStart_85x85"); } }
        public static global::System.Drawing.Bitmap QuickStart_Down { get { return GetBitmap("QuickStart_Down"); } }
        public static global::System.Drawing.Bitmap QuickStart_Down_85x85 { get { return GetBitmap("QuickStart_Down_85x85"); } }
        public static global::System.Drawing.Bitmap QuickStart_Over_85x85 { get { return GetBitmap("QuickStart_Over_85x85"); } }
        public static global::System.Drawing.Bitmap Refresh_db { get { return GetBitmap("Refresh_db"); } }
        public static global::System.Drawing.Bitmap RefreshLibrary { get { return GetBitmap("RefreshLibrary"); } }
        public static global::System.Drawing.Bitmap RefreshLibrary_Down { get { return GetBitmap("RefreshLibrary_Down"); } }
        public static global::System.Drawing.Bitmap RefreshLibrary_Over { get { return GetBitmap("RefreshLibrary_Over"); } }
        public static global::System.Drawing.Bitmap Rejected { get { return GetBitmap("Rejected"); } }
        public static global::System.Drawing.Bitmap Reset_Filters { get { return GetBitmap("Reset_Filters"); } }
        public static global::System.Drawing.Bitmap Reset_Filters_Down { get { return GetBitmap("Reset_Filters_Down"); } }
        public static global::System.Drawing.Bitmap Reset_Filters_Over { get { return GetBitmap("Reset_Filters_Over"); } }
        public static global::System.Drawing.Bitmap Reset_Filters1 { get { return GetBitmap("Reset-Filters1"); } }
        public static global::System.Drawing.Bitmap RibbonBackground { get { return GetBitmap("RibbonBackground"); } }
        public static global::System.Drawing.Bitmap RibbonBackground1 { get { return GetBitmap("RibbonBackground1"); } }
        public static global::System.Drawing.Bitmap save_icon { get { return GetBitmap("save_icon"); } }
        public static global::System.Drawing.Bitmap save_icon1 { get { return GetBitmap("save_icon1"); } }
        public static global::System.Drawing.Bitmap ScreenShot196 { get { return GetBitmap("ScreenShot196"); } }
        public static global::System.Drawing.Bitmap ScreenShot1961 { get { return GetBitmap("ScreenShot1961"); } }
        public static global::System.Drawing.Bitmap Search_field { get { return GetBitmap("Search_field"); } }
        public static global::System.Drawing.Bitmap SmartGroups_10x13 { get { return GetBitmap("SmartGroups_10x13"); } }
        public static global::System.Drawing.Bitmap SplashScreen { get { return GetBitmap("SplashScreen"); } }
        public static global::System.Drawing.Bitmap SplashScreen1 { get { return GetBitmap("SplashScreen1"); } }
        public static global::System.Drawing.Bitmap Status_Done_38x23 { get { return GetBitmap("Status-Done-38x23"); } }
        public static global::System.Drawing.Bitmap Status_DownloadThumbs_155x23 { get { return GetBitmap("Status_DownloadThumbs_155x23"); } }
        public static global::System.Drawing.Bitmap Tab_Dashboard { get { return GetBitmap("Tab_Dashboard"); } }
        public static global::System.Drawing.Bitmap Tab_Dashboard_Active { get { return GetBitmap("Tab_Dashboard_Active"); } }
        public static global::System.Drawing.Bitmap Tab_ListView { get { return GetBitmap("Tab_ListView"); } }
        public static global::System.Drawing.Bitmap Tab_ListView_Active { get { return GetBitmap("Tab_ListView_Active"); } }
        public static global::System.Drawing.Bitmap Tab_Thumbnails { get { return GetBitmap("Tab_Thumbnails"); } }
        public static global::System.Drawing.Bitmap Tab_Thumbnails_Active { get { return GetBitmap("Tab_Thumbnails_Active"); } }
        public static global::System.Drawing.Bitmap ThumbMissing { get { return GetBitmap("ThumbMissing"); } }
        public static global::System.Drawing.Bitmap ThumbMissing1 { get { return GetBitmap("ThumbMissing1"); } }
        public static global::System.Drawing.Bitmap ThumbMissing2 { get { return GetBitmap("ThumbMissing2"); } }
        public static global::System.Drawing.Bitmap ThumbMissing95 { get { return GetBitmap("ThumbMissing95"); } }
        public static global::System.Drawing.Bitmap ThumbMissingSmall { get { return GetBitmap("ThumbMissingSmall"); } }
        public static global::System.Drawing.Bitmap ThumbMissingSmall1 { get { return GetBitmap("ThumbMissingSmall1"); } }
        public static global::System.Drawing.Bitmap uninstall { get { return GetBitmap("uninstall"); } }
        public static global::System.Drawing.Bitmap Version_2010 { get { return GetBitmap("Version_2010"); } }
        public static global::System.Drawing.Bitmap Version_2011 { get { return GetBitmap("Version_2011"); } }
        public static global::System.Drawing.Bitmap Version_2012 { get { return GetBitmap("Version_2012"); } }
        public static global::System.Drawing.Bitmap Version_Earlier { get { return GetBitmap("Version_Earlier"); } }
        public static global::System.Drawing.Bitmap WIP { get { return GetBitmap("WIP"); } }
    }
}
