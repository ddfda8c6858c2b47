/*
 * Keeps an SValues object in mS and stores it as JSON in the user's local application-data folder,
 * under a subfolder named from the publisher and software names in the project settings. The
 * constructor sets the static path fields that Load and Save both read, so an instance must be
 * built before either call.
 */
namespace jallaRen
{
    public class Settings
    {
        static public string mConfigPath;
        static public string mConfigName;

        public SValues mS;


        public Settings()
        {
            mConfigName = "X3DConfig.json";
            // The trailing backslash is needed because Load and Save join this folder and the file
            // name by plain concatenation.
            mConfigPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                            string.Format(@"\{0}\{1}\", jallaRen.Properties.Settings.Default.Publisher_Name, jallaRen.Properties.Settings.Default.Software_Name);

            mS = new SValues();
        }


        public bool Load()
        {
            string ConfigFile = mConfigPath + mConfigName;
            try
            {
                if (System.IO.File.Exists(ConfigFile))
                {
                    string FileContents = System.IO.File.ReadAllText(ConfigFile);
                    mS = Newtonsoft.Json.JsonConvert.DeserializeObject<SValues>(FileContents);

                    // A file holding only a JSON null deserializes to null, so defaults are
                    // restored here.
                    if (mS == null)
                    {
                        mS = new SValues();
                        return false;
                    }

                    return true;
                }
            }
            catch (System.Exception e)
            {
                Log.I.Error("Setting file is corrupted");
                Log.I.Error(e.Message);
                mS = new SValues();
                return false;
            }
            // A missing file returns false but leaves mS unchanged, whereas the failure paths
            // above reset it to defaults.
            return false;
        }

        public bool Save()
        {
            try
            {
                // The folder is created on the first save so the write below has somewhere to go.
                if (!System.IO.Directory.Exists(mConfigPath))
                {
                    System.IO.Directory.CreateDirectory(mConfigPath);
                }

                string FileContents = Newtonsoft.Json.JsonConvert.SerializeObject(mS);
                System.IO.File.WriteAllText(mConfigPath + mConfigName, FileContents);
            }
            catch (System.Exception e)
            {
                Log.I.Error("Setting file is corrupted");
                Log.I.Error(e.Message);
                return false;
            }
            return true;
        }
    }
}
