namespace HMITerminal.Properties
{
    /// <summary>The HMITerminal classes read the program's resources under their old name.</summary>
    internal class Resources : XTerminal.Properties.Resources
    {
    }
}
