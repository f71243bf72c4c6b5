namespace CalroNor.Platform
{
    public static class Data
    {
        public static string CurrentApplication { get; set; } = Applications.Desktop.Value;
    }

    public sealed class Applications
    {
        public static readonly Applications Desktop = new Applications("Desktop");
        public static readonly Applications DesktopLite = new Applications("Desktop_Lite");
        public static readonly Applications Pane = new Applications("Pane");
        public static readonly Applications PaneLite = new Applications("Pane_Lite");

        public string Value { get; private set; }

        private Applications(string value)
        {
            Value = value;
        }
    }
}
