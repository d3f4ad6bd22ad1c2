// Stand-in for the Windows Mobile shell library aygshell.dll, which does not exist under Mono.
// This host's text boxes have no input context to set: SHSetInputContext does nothing.
using System;

namespace WindowsCE
{
    public static class AygShell
    {
        public static int SHSetInputContext(IntPtr hwnd, Enum dwFeature, ref bool lpValue)
        {
            return 0;
        }
    }
}
