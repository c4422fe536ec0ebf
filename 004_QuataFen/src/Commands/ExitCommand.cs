/*
 * Answers the REDO command by showing a fixed message on the interpreter's big display, and tells
 * the caller whether the command was handled.
 */
using System.Runtime.CompilerServices;

namespace Commands
{
    [System.ComponentModel.LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class ExitCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
internal ExitCommand()
        {
		    System.ComponentModel.LicenseManager.Validate(typeof(ExitCommand));
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
public static bool TryExit(string command, QuataFen.Objects.sdInterpreter interpreter)
        {
            // The match is exact and case-sensitive; any other text returns false so the caller
            // can try other handlers.
            if (command == "REDO")
            {
                interpreter.ShowBigDisplayMessage("Sorry, no more actions to refer back to!");
                return true;
            }
            return false;
        }

    }
}
