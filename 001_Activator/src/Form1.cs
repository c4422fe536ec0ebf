/*
 * Drives license activation and deactivation against a remote activation web service from two
 * button handlers. Both handlers first ping the configured host and stop with a message box if no
 * successful reply comes back. Activation sends the order number, email and a hardware ID from
 * LicenseClient, checks the returned text with LoadLicence, and stores accepted license text in
 * quataFen.txt under the user's roaming application-data folder. Deactivation asks the service to
 * release this machine and then writes the LicenseClient.Invalidate result to
 * Confirmation_Code.txt. The presence of that file later sends activation down the reactivation
 * path. Outcomes appear in message boxes and, on several paths, in the read-only rich text box.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Client;
using System.IO;

namespace Activator
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // Creates and lays out the controls and wires both button Click handlers; it must run
            // before any control field is used.
            InitializeComponent();
        }
        
        /// <summary>
        /// Activation makes up to three server calls: CreateLicense, then either Reactivated (if a
        /// confirmation code file exists) or a second CreateLicense. Negative numeric strings from
        /// the service are mapped to messages; any other text is handled as license or reactivation
        /// data.
        /// </summary>
        private void buActiva_Click(object sender, EventArgs e)
        {
            localhost.Activation _dl = new localhost.Activation();
            string _hardwareid, _email, _orderno, _result;
            string _filename;
            string _message;
            string _appw, _appd;

            System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();

            bool isinternet;
            // A PingException, for example from an unresolvable host, counts as offline. A reply
            // with any status other than Success, such as a timeout, also counts as offline.
            try
            {
                // Activator_PingHost is an application-scoped setting, read from the config file
                // or its built-in default.
                System.Net.NetworkInformation.PingReply reply = myPing.Send(Properties.Settings.Default.Activator_PingHost);
                isinternet = reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch (System.Net.NetworkInformation.PingException)
            {
                isinternet = false;
            }

            if (!isinternet)
            {
                MessageBox.Show("You need to connect to the internet for software activation.");
            }
            else
            {
                // Both files live in a quataFen folder under the roaming application-data path,
                // e.g. C:\Users\<user>\AppData\Roaming\quataFen\quataFen.txt on a typical Windows
                // install.
                _appw = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                _appd = System.IO.Path.Combine(_appw, "quataFen");

                // _filename starts as the confirmation-code path. The failure branch moves it only
                // briefly and then resets it, so the existence check further down always tests
                // Confirmation_Code.txt.
                _filename = System.IO.Path.Combine(_appd, "Confirmation_Code.txt");

                LicenseClient cl_WMI = new LicenseClient();
                // The same hardware ID is reused for every later service call in this click.
                _hardwareid = cl_WMI.GetHardwareID();

                _message = "";

                // The argument order here is order number, email, hardware ID; the Reactivated and
                // Deactivated calls below take the email first.
                _result = _dl.CreateLicense(txtOrder.Text, txtEmail.Text, _hardwareid);

                bool validate_key = false;

                // Any exception from LoadLicence is treated as an invalid license instead of
                // ending the handler.
                try
                {
                    validate_key = cl_WMI.LoadLicence(_result);
                }
                catch
                {
                    validate_key = false;
                }

                // On success the license is written and a message box is shown. The rich text box
                // keeps its old text, because it is only set at the end of the failure branch.
                if (validate_key)
                {
                    _filename = System.IO.Path.Combine(_appd, "quataFen.txt");

                    if (!System.IO.Directory.Exists(_appd)) System.IO.Directory.CreateDirectory(_appd);

                    // StreamWriter(path) creates the file or overwrites an earlier license. The
                    // directory must already exist, hence the check above.
                    System.IO.StreamWriter fi = new System.IO.StreamWriter(_filename);
                    fi.Write(_result);
                    fi.Close();

                    _message = "License is successfully created";
                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else
                {
                    // Here _result failed validation. Known error codes get a message, while -4
                    // sets none, so _message stays empty unless a later step sets it.
                    switch (_result)
                    {
                        case "-1":
                            _message = "Invalid Order No";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					        break;
                        case "-2":
                            _message = "Exceed purchase license qty, please purchase more in order to activated.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;

                        case "-3":
                            _message = "Remote server cannot saved the license, please try again later.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;

                        case "-4":
                            break;

                        default:
                           
                            // Text longer than ten characters is taken as a new license even
                            // though LoadLicence rejected it. It is saved, and then Invalidate's
                            // result is stored as the confirmation code, so the reactivation step
                            // below runs at once. Shorter unknown text, e.g. "-9", does nothing
                            // here.
                            if (_result != null && _result.Length > 10)   // remote server generated the new license, save it
                            {
                                _filename = System.IO.Path.Combine(_appd, "quataFen.txt");

                                if (!System.IO.Directory.Exists(_appd)) System.IO.Directory.CreateDirectory(_appd);

                                System.IO.StreamWriter fi = new System.IO.StreamWriter(_filename);
                                fi.Write(_result);
                                fi.Close();

                                LicenseClient cl = new LicenseClient();
                                string __result = cl.Invalidate();

                                // Resetting the path lets the existence check below find the file
                                // just written.
                                _filename = System.IO.Path.Combine(_appd, "Confirmation_Code.txt");
                                fi = new System.IO.StreamWriter(_filename);
                                fi.Write(__result);
                                fi.Close();
                            }

                            break;
                    }


                    // Check confirm Licenses Code existence,
                    if (System.IO.File.Exists(_filename))
                    {
                        // Only the first line of the confirmation file is sent as the code.
                        _result = string.Empty; StreamReader sr = new StreamReader(_filename); _result = sr.ReadLine(); sr.Close();

                        _dl = new localhost.Activation();
                        // The email comes before the order number in this call, unlike
                        // CreateLicense. An empty reply skips the switch and keeps whatever
                        // message the first switch set.
                        _result = _dl.Reactivated(txtEmail.Text, txtOrder.Text, _hardwareid, _result);

                        if (_result != string.Empty)
                        {
                            switch (_result)
                            {
                                case "-1":
                                    {
                                        _message = "No record indicated this machine been activated before.";
                                        MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                case "-2":
                                    {
                                        _message = "Reactivation Code Generated failed.";
                                        MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                case "-3":
                                    {
                                        _message = "Update reactivated code failed. check with system administrator";
                                        MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        break;
                                    }
                                case "-4":
                                    {
                                        _message = "Not a valid order no.";
                                        MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        break;
                                    }
                                case "-5":
                                    {
                                        _message = "You din have more license to reactivated.";
                                        MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        break;
                                    }

                                default:
                                    {
                                        // Any other reply is handed to ReactivateLicense. If that
                                        // returns false, no new message is set, so the box can
                                        // show an earlier one, e.g. "Invalid Order No" when
                                        // CreateLicense first returned -1.
                                        LicenseClient cl = new LicenseClient();
                                        bool hhh = cl.ReactivateLicense(_result);

                                        if (hhh)
                                        {
                                            _message = "License Reactivation successfully";
                                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }


                                        break;
                                    }
                            }
                        }
                    }
                    else
                    {
                        // With no confirmation code on disk, CreateLicense is called again with
                        // the same inputs and its reply is handled afresh. Here -4 warns that the
                        // machine was already activated.
                        _result = _dl.CreateLicense(txtOrder.Text, txtEmail.Text, _hardwareid);

                        if (_result != string.Empty)
                        {
                            switch (_result)
                            {
                                case "-1":
                                    _message = "Invalid Order No";
                                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case "-2":
                                    _message = "Exceed purchase license qty, please purchase more in order to activated.";
                                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                case "-3":
                                    _message = "Remote server cannot saved the license, please try again later.";
                                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                case "-4":
                                    _message = "This machine been activated before. Consider deactivated it first, else you will consumed your available license.";
                                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                // Unlike the earlier default branch, no length test applies here:
                                // any non-empty reply outside -1 to -4 is saved as the license.
                                default:

                                    _filename = System.IO.Path.Combine(_appd, "quataFen.txt");

                                    if (!System.IO.Directory.Exists(_appd)) System.IO.Directory.CreateDirectory(_appd);

                                    System.IO.StreamWriter fi = new System.IO.StreamWriter(_filename);
                                    fi.Write(_result);
                                    fi.Close();

                                    _message = "License is successfully created";
                                    MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                    break;
                            }

                        }
                    }

                    // Shows the last message set on the failure branch; it is empty when no step
                    // above set one.
                    richTextBox1.Text = _message;
                }
            }

        }

        /// <summary>
        /// Verify the license from web server
        /// </summary>
        private bool LoadLicense(string _result, ref string message)
        {
            // Returns true only when both LoadLicence and the reactivation attempt fail, and false
            // when either succeeds, so true signals an unusable license. When the first load
            // succeeds, message and the rich text box are left as they were.
            LicenseClient cl = new LicenseClient();
            bool validate_key;

            validate_key = cl.LoadLicence(_result);

            if (!validate_key)
            {
                // Invalidate runs before the server call because its result is sent to Reactivated
                // as the fourth argument. That is the same position the confirmation code takes in
                // the activation handler.
                string invali = cl.Invalidate();
                string _hardwareid = cl.GetHardwareID();

                localhost.Activation _dl;
                _dl = new localhost.Activation();
                _result = _dl.Reactivated(txtEmail.Text, txtOrder.Text, _hardwareid, invali);

                bool hhh = cl.ReactivateLicense(_result);

                // From here on, the outcome depends only on the reactivation result.
                validate_key = hhh;

                // License failed and cannot be use
                if (!validate_key)
                {
                    message = "License is failed!";
                    richTextBox1.Text = message;
                    return true;
                }
                else
                {
                    message = "License is successfully created";
                    richTextBox1.Text = message;
                }

            }

            return false;
        }

        /// <summary>
        /// Deactivation makes one server call. On any reply other than -1 to -4 it writes a fresh
        /// confirmation code from Invalidate, and that file makes the next activation take the
        /// Reactivated path.
        /// </summary>
        private void butDeactive_Click(object sender, EventArgs e)
        {
            string _result;

            string _message = "";

            System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();

            bool isinternet;
            // The ping check is the same as in activation: an exception or any non-Success status
            // counts as offline.
            try
            {
                System.Net.NetworkInformation.PingReply reply = myPing.Send(Properties.Settings.Default.Activator_PingHost);
                isinternet = reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch (System.Net.NetworkInformation.PingException)
            {
                isinternet = false;
            }

            if (!isinternet)
            {
                MessageBox.Show("You need to connect to the internet for software activation.");
            }
            else
            {
                LicenseClient cl = new LicenseClient();
                string hardwareid = cl.GetHardwareID();

                localhost.Activation _dl = new localhost.Activation();

                // The arguments are the email, then the order number, then this machine's hardware
                // ID.
                _result = _dl.Deactivated(txtEmail.Text, txtOrder.Text, hardwareid);

                switch (_result)
                {
                    case "-1":
                        {
                            _message = "This machine been deactivated before, cannot deactivated twice.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    case "-2":
                        {
                            _message = "Update reactivated code at server failed, please try again.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    case "-3":
                        {
                            _message = "Machine not yet activated before.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    case "-4":
                        {
                            _message = "This is not a valid order no and email address.";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    default:
                        {
                            // This is the same quataFen folder the activation handler reads the
                            // confirmation code from.
                            string _appw = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            string _appd = System.IO.Path.Combine(_appw, "quataFen");

                            if (!System.IO.Directory.Exists(_appd)) System.IO.Directory.CreateDirectory(_appd);

                            LicenseClient client = new LicenseClient();

                            _result = client.Invalidate();

                            string _filename = System.IO.Path.Combine(_appd, "Confirmation_Code.txt");

                            // Overwrites any earlier confirmation code, so activation only ever
                            // reads back the latest one.
                            System.IO.StreamWriter fi = new System.IO.StreamWriter(_filename);
                            fi.Write(_result);
                            fi.Close();

                            _message = "License Invalidated successfully";
                            MessageBox.Show(_message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            break;
                        }
                }
                // Unlike activation, the box is updated for every server reply, including the
                // error codes.
                richTextBox1.Text = _message;

            }

        }

    }
}
