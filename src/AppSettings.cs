using System;
using System.Windows;
using System.IO.IsolatedStorage;

namespace ContactManagerPro
{
    /// <summary>
    /// Bound from SenderPage.xaml as a page resource. Each checkbox reads and writes one key in the
    /// shared application settings, which are the same store SenderPage reads directly.
    /// </summary>
    public class AppSettings
    {
        // Our isolated storage settings
        IsolatedStorageSettings settings;

        // The key names of our settings
        const string CheckBoxSettingKeyName = "CheckBoxSetting";
        /// <summary>
        /// Keys 2 to 5 choose phone, e-mail, company and address for the body. These key strings
        /// must match those used in SenderPage.xaml.cs.
        /// </summary>
        const string CheckBoxSetting2KeyName = "CheckBoxSetting2";
        const string CheckBoxSetting3KeyName = "CheckBoxSetting3";
        const string CheckBoxSetting4KeyName = "CheckBoxSetting4";
        const string CheckBoxSetting5KeyName = "CheckBoxSetting5";
      

        // The default value of our settings
        const bool CheckBoxSettingDefault = false;
        /// <summary>
        /// True means a detail is included until the user unticks it. The page constructor seeds
        /// the same defaults.
        /// </summary>
        const bool CheckBoxSettingDefault2 = true;
        const bool CheckBoxSettingDefault3 = true;
        const bool CheckBoxSettingDefault4 = true;
        const bool CheckBoxSettingDefault5 = true;
     

        /// <summary>
        /// Constructor that gets the application settings.
        /// </summary>
        public AppSettings()
        {
            // Get the settings for this application.
            settings = IsolatedStorageSettings.ApplicationSettings;
        }

        /// <summary>
        /// Update a setting value for our application. If the setting does not
        /// exist, then add the setting.
        /// </summary>
        /// <param name=Key></param>
        /// <param name=value></param>
        /// <returns></returns>
        public bool AddOrUpdateValue(string Key, Object value)
        {
            // Returns true when the caller should save.
            bool valueChanged = false;

            // If the key exists
            if (settings.Contains(Key))
            {
                // If the value has changed
                if (settings[Key] != value)
                {
                    // Store the new value
                    settings[Key] = value;
                    valueChanged = true;
                }
            }
            // Otherwise create the key.
            else
            {
                // Add throws if the key already exists, so this path runs only after Contains is
                // false.
                settings.Add(Key, value);
                valueChanged = true;
            }
            return valueChanged;
        }

        /// <summary>
        /// Get the current value of the setting, or if it is not found, set the 
        /// setting to the default setting.
        /// </summary>
        /// <typeparam name=Key></typeparam>
        /// <typeparam name=defaultValue></typeparam>
        /// <returns></returns>
        public T GetValueOrDefault<T>(string Key, T defaultValue)
        {
            T value;

            // If the key exists, retrieve the value.
            if (settings.Contains(Key))
            {
                // Throws InvalidCastException if the stored value is of a different type than T.
                value = (T)settings[Key];
            }
            // Otherwise, use the default value.
            else
            {
                // The default is only returned here, not written to the store.
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        public void Save()
        {
            settings.Save();
        }

        /// <summary>
        /// Property to get and set a CheckBox Setting Key.
        /// </summary>
        public bool CheckBoxSetting
        {
            get
            {
                // Consent defaults to false, so the user is asked before the first send.
                return GetValueOrDefault<bool>(CheckBoxSettingKeyName, CheckBoxSettingDefault);
            }
            set
            {
                // Saving only on a change keeps a bound checkbox from rewriting the store on every
                // refresh.
                if (AddOrUpdateValue(CheckBoxSettingKeyName, value))
                {
                    Save();
                }
            }
        }
        /// <summary>
        /// Property to get and set a CheckBox Setting Key.
        /// </summary>
        public bool CheckBoxSetting2
        {
            get
            {
                return GetValueOrDefault<bool>(CheckBoxSetting2KeyName, CheckBoxSettingDefault2);
            }
            set
            {
                if (AddOrUpdateValue(CheckBoxSetting2KeyName, value))
                {
                    Save();
                }
            }
        }
        /// <summary>
        /// Property to get and set a CheckBox Setting Key.
        /// </summary>
        public bool CheckBoxSetting3
        {
            get
            {
                return GetValueOrDefault<bool>(CheckBoxSetting3KeyName, CheckBoxSettingDefault3);
            }
            set
            {
                if (AddOrUpdateValue(CheckBoxSetting3KeyName, value))
                {
                    Save();
                }
            }
        }
        /// <summary>
        /// Property to get and set a CheckBox Setting Key.
        /// </summary>
        public bool CheckBoxSetting4
        {
            get
            {
                return GetValueOrDefault<bool>(CheckBoxSetting4KeyName, CheckBoxSettingDefault4);
            }
            set
            {
                if (AddOrUpdateValue(CheckBoxSetting4KeyName, value))
                {
                    Save();
                }
            }
        }
        /// <summary>
        /// Property to get and set a CheckBox Setting Key.
        /// </summary>
        public bool CheckBoxSetting5
        {
            get
            {
                return GetValueOrDefault<bool>(CheckBoxSetting5KeyName, CheckBoxSettingDefault5);
            }
            set
            {
                if (AddOrUpdateValue(CheckBoxSetting5KeyName, value))
                {
                    Save();
                }
            }
        }
    }
}
