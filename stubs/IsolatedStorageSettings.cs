// Stand-in for the Windows Phone runtime: the program's settings store, kept in a file in the
// program's own folder, each value with its type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// Unlike the phone's class, this stub has no TryGetValue, Count, Keys, Values or Clear.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        static readonly string StoreFile = Path.Combine(AppContext.BaseDirectory, "ApplicationSettings.xml");
        static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        static IsolatedStorageSettings applicationSettings;

        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        IsolatedStorageSettings()
        {
            if (File.Exists(StoreFile))
                using (Stream stream = File.OpenRead(StoreFile))
                    values = (Dictionary<string, object>)Serializer.ReadObject(stream);
        }

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= new IsolatedStorageSettings();

        public object this[string key]
        {
            get => values[key];
            set => values[key] = value;
        }

        public bool Contains(string key) => values.ContainsKey(key);

        public void Add(string key, object value) => values.Add(key, value);

        public bool Remove(string key) => values.Remove(key);

        public void Save()
        {
            using Stream stream = File.Create(StoreFile);
            Serializer.WriteObject(stream, values);
        }
    }
}
