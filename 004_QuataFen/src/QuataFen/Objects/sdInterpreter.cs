/*
 * Turns typed text into drawing actions on the attached sdDrawArea, either starting a new command
 * or passing the text to the command already running. ProcessString, KeyDown, CancelCommand and
 * SetCurrentCommand all write the shared currentCommand field, which decides where the next input
 * goes. Output reaches the host UI only through the events, which are raised only when something
 * has subscribed. doc must be assigned before ProcessString runs.
 */
using System;
using Commands;
using QuataFen.sdGeometry;
using QuataFen.Objects.Constants;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    // we arbitrarily attach a LicenseProvider to this class
	// to induce the compiler to embed licensing code
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
    /// <summary>
    /// This class interprets strings and performs any associated actions.
    /// </summary>
    public class sdInterpreter
    {
        // events are defined with the event keyword
        public event sdInterpreter.sdFillInputBox OnFillInputBox;
        public event sdInterpreter.sdUpdateInputWithoutCommand OnUpdateInputWithoutCommand;
        public event sdInterpreter.sdUpdateBigDisplayBox OnUpdateBigDisplayBox;
        public event sdInterpreter.sdUpdateCommandText OnUpdateCommandText;
        public event sdInterpreter.sdUpdateCommandTextEx OnUpdateCommandTextEx;

        /// <summary>
        /// Maps typed command text to the names doc.StartCommand expects; the constructor fills it
        /// with defaults.
        /// </summary>
        internal Localization.LocalizationTable translator;
        /// <summary>
        /// Null or an IdleCommand means no command is in progress, so the next input starts a new
        /// one; otherwise input goes to this command's InputText.
        /// </summary>
        internal DrawAreaTool currentCommand;
        /// <summary>
        /// ProcessString dereferences this without a null check; only KeyDown tolerates null.
        /// </summary>
        public sdDrawArea doc;
        internal string inputBuffer;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public sdInterpreter()
        {
            // This will cause the compiler to embed licensing code
			System.ComponentModel.LicenseManager.Validate(typeof(sdInterpreter));



            translator = new Localization.LocalizationTable();

            inputBuffer = "";

            // Runs at construction so Translate has entries before the first ProcessString.
            translator.PopulateDefaults();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
internal void SetCurrentCommand(DrawAreaTool command)
        {
            currentCommand = command;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
internal void ResetCommandState()
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public void KeyDown(KeyEventArgs e)
        {
            // The active tool handles the key first, and then the tool is reset to none.
            if (this.doc != null)
            {
                doc.drawTools[(int)doc.drawTool].KeyDown(doc, e);
                doc.drawTool = DrawToolType.none;
            }
            // Cleared even when no doc is attached, so the next ProcessString starts a fresh
            // command.
            currentCommand = null;
            UpdateCommandText(" R> ", false);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
internal void CancelCommand()
        {
            // Same reset as KeyDown but leaves doc.drawTool unchanged.
            currentCommand = null;
            UpdateCommandText(" R> ", false);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public bool GetPoint(ref Point3D pt, string text)
        {
            string[] TokenString;
            const string sep = " ";
            char[] sep2 = sep.ToCharArray();

            // Consecutive spaces give empty tokens that fail TryParse, so "1  2" yields "1", "",
            // "2" and returns false.
            TokenString = text.Split(sep2, 100);
            // Two numbers give a flat point, e.g. "3 4" becomes (3, 4, 0); TryParse uses the
            // current culture's number format.
            if (TokenString.Length == 2)
            {
                double x; if (!double.TryParse(TokenString[0], out x)) return false;
                double y; if (!double.TryParse(TokenString[1], out y)) return false;
                pt = new Point3D(x, y, 0.0);
                return true;
            }
            else if (TokenString.Length == 3)
            {
                double x; if (!double.TryParse(TokenString[0], out x)) return false;
                double y; if (!double.TryParse(TokenString[1], out y)) return false;
                double z; if (!double.TryParse(TokenString[2], out z)) return false;
                pt = new Point3D(x, y, z);
                return true;
            }
            // Any other token count fails, and pt is assigned only on success.
            return false;
        }

        /// <summary>
        /// Processes a string as user input.
        /// </summary>
        /// <param name="str">The string to process.</param>		
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public void ProcessString(string str)
        {
            bool PointFound = false;

            // While Select is active, text that parses as a point switches to Multiple_Select and
            // skips translation, and the point is then passed to that tool's InputText below.
            if (this.doc.drawTool == DrawToolType.Select)  // select comes with two-tier operation, normally starting from tier 2
            {
                Point3D lpt = new Point3D(0,0,0);
                if (GetPoint(ref lpt, str))
                {
                    PointFound = true;
                    currentCommand = doc.drawTools[(int)DrawToolType.Multiple_Select];
                }
            }

            // Starting a new command; a found point never takes this path.
            if (currentCommand == null || currentCommand is QuataFen.Commands.IdleCommand)
            {
                if (!PointFound)
                {
                    str = translator.Translate(str);

                    FillInputBox(str);

                    // StartCommand's result is kept for the error check; it may also change
                    // doc.drawTool.
                    bool ProcessRes = doc.StartCommand(str);

                    // Tools other than Select get InitialAction so they can prompt at once; Select
                    // becomes current without it.
                    if (doc.drawTool != DrawToolType.Select)
                    {
                        currentCommand = doc.drawTools[(int)doc.drawTool];
                        currentCommand.InitialAction(this);
                    }
                    else
                        currentCommand = doc.drawTools[(int)DrawToolType.Select];

                    // The error shows only when no real command was started and StartCommand
                    // reported failure.
                    if ((currentCommand is QuataFen.Commands.IdleCommand) && (!ProcessRes))
                    {
                        ShowBigDisplayMessage("Invalid command or your command name conflicts with a predefined command name");
                    }
                    // Returns so the command name itself is not passed to the new command as
                    // input.
                    return;
                }
            }

            // Reached when a command was already running or a point was found.
            if (currentCommand != null)
                currentCommand.InputText(str, this);
            else ShowBigDisplayMessage("Interpretor Error!");
        }

        #region Event Invokers
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public void FillInputBox(string str) 
        {
            // Each invoker checks for subscribers, since invoking a null event throws
            // NullReferenceException.
            if (OnFillInputBox != null)
                OnFillInputBox(this, str);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
internal void RaiseUpdateInputWithoutCommand(string str)
        {
            if (OnUpdateInputWithoutCommand != null)
                OnUpdateInputWithoutCommand(this, str);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
internal void ShowBigDisplayMessage(string str) 
        {
            if (OnUpdateBigDisplayBox != null)
                OnUpdateBigDisplayBox(this, str);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public void UpdateCommandText(string str) 
        {
            if (OnUpdateCommandText != null)
                OnUpdateCommandText(this, str);
        }

        /// <summary>
        /// This overload raises OnUpdateCommandTextEx, not OnUpdateCommandText, so hosts must
        /// subscribe to both to see every prompt change.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public void UpdateCommandText(string str, bool ClearPreviousMessage)
        {
            if (OnUpdateCommandTextEx != null)
                OnUpdateCommandTextEx(this, str, ClearPreviousMessage);
        }

        #endregion

        #region Delegate Definitions
        /// <summary>
        /// The interpreter passes itself as sender for each of these.
        /// </summary>
        public delegate void sdFillInputBox(object sender, string str);
        public delegate void sdUpdateInputWithoutCommand(object sender, string str);
        public delegate void sdUpdateBigDisplayBox(object sender, string str);
        public delegate void sdUpdateCommandText(object sender, string str);
        public delegate void sdUpdateCommandTextEx(object sender, string str, bool ClearPreviousMessage);
        #endregion
    }
} 
