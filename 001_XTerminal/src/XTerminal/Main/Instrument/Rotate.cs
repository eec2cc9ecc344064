/*
 * Two-value choice, R0 or R90; R0 is zero and so the default.
 */
namespace XTerminal.Main.Instrument
{
    public enum Rotate
    {
        R0,
        R90
    }
}
