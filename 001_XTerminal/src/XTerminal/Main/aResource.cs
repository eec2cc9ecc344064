namespace XTerminal.Main
{
    /// <summary>
    /// The strings of XTerminal.Properties.Resources in the thread's UI culture.
    /// </summary>
    public static class aResource
    {
        public static string GetString(string name)
        {
            return XTerminal.Properties.Resources.ResourceManager.GetString(name, XTerminal.Properties.Resources.Culture);
        }
    }
}
