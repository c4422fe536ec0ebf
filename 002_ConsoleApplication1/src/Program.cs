/*
 * Copies a license file from a folder named on the command line into a per-user application data
 * folder, creating that folder when absent and leaving any existing copy in place; any failure is
 * shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            // Arguments are rejoined with single spaces, so a folder path containing spaces still
            // works when passed unquoted.
            String path = "";
            if(args.Length > 0)
            {
                path+=args[0];
                for (int i = 1; i < args.Length; i++)
                {
                    path = path + " " + args[i];
                }
            }
            try
            {
                //get license file to copy to app data

                String location = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                String dataPath = Path.Combine(location, "quataFen");
                if (!Directory.Exists(dataPath))
                {
                    Directory.CreateDirectory(dataPath);
                }
                String destFileName = Path.Combine(dataPath, "quatafen.license");
                // With no arguments the path is empty, so the license is looked up in the current
                // working directory.
                String sourcePath = Path.Combine(path, "quatafen.license");
                if(!File.Exists(destFileName))
                    File.Copy(sourcePath, destFileName);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
    }
}
