/*
 * Background-work setting, where NotSelected (-1) marks that no choice was made.
 */
namespace Brabebex.Services
{
    public enum WorkInBackgroundStatus
    {
        NotSelected = -1,
        On = 0,
        Off = 1,
        SilentMode = 2
    }
}
