/*
 * Holds every saved value in an in-memory string dictionary that is serialized as one JSON object.
 * Each set or delete changes the dictionary and calls AutoSave, so the base class writes it later.
 * Numbers are kept as their ToString text and read back with TryParse. LoadSaveData hands JSON
 * text to LoadDataSuccess, and OnDataLoadedHandle puts the JSON it receives into the dictionary.
 * The byte form, used by JsonBytes and LoadSaveData(byte[]), is the BinaryWriter string encoding:
 * a length prefix followed by UTF-8 text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace Prinebex
{
    /// <summary>
    /// 文件系统的存档
    /// </summary>
    public abstract class BaseFileSaveData : BaseAutoSaveData
    {
        /// <summary>
        /// Values are stored as text, for example {"coins":"10"}; replaced wholesale by
        /// SetJsonData.
        /// </summary>
        private Dictionary<string, string> cacheData = new Dictionary<string, string>();

        public BaseFileSaveData(string userId, BaseSaveSetting setting = null) : base(userId, setting)
        {
        }

        protected override void SetData(string key, string value)
        {
            CacheValue(key, value);
            AutoSave();
        }

        protected override void SetData(string key, float value)
        {
            // ToString and TryParse without a provider both use the current culture, so stored
            // text round-trips only under the same culture.
            SetData(key, value.ToString());
        }

        protected override void SetData(string key, int value)
        {
            SetData(key, value.ToString());
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            if (cacheData.ContainsKey(key))
            {
                return cacheData[key];
            }
            else
            {
                return defaultValue;
            }
        }

        protected override float GetData(string key, float defaultValue = 0f)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                // If the stored text does not parse, TryParse sets value to 0, not to the default:
                // stored "abc" with default 5 returns 0.
                float.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                int.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override bool HasData(string key)
        {
            return cacheData.ContainsKey(key);
        }

        protected override void DeleteData(string key)
        {
            // AutoSave runs only when the key existed, so deleting a missing key leaves the data
            // clean.
            if (cacheData.ContainsKey(key))
            {
                cacheData.Remove(key);
                AutoSave();
            }
        }

        protected override void DeleteAllData()
        {
            cacheData.Clear();
            // Marks dirty even when the dictionary was already empty.
            AutoSave();
        }

        protected override void OnLoadDataHandle(string slotName)
        {
            
        }

        void CacheValue(string key, string value)
        {
            if (!cacheData.ContainsKey(key))
            {
                cacheData.Add(key, value);
            }
            else
            {
                cacheData[key] = value;
            }
        }

        public void LoadSaveData(byte[] jsonBytes, string slotName = null)
        {
            // The bytes must be in the format JsonBytes produces; the byte-count prefix is read
            // first.
            LoadSaveData(BytesToString(jsonBytes), slotName);
        }

        public void LoadSaveData(string json, string slotName = null)
        {
            LoadDataSuccess(json, slotName);
        }

        public void SetJsonData(string json)
        {
            // Null or empty text keeps the current dictionary, and JSON "null" deserializes to
            // null, which the next check replaces with an empty dictionary.
            if (!string.IsNullOrEmpty(json))
            {
                cacheData = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            }

            if(cacheData == null)
            {
                cacheData = new Dictionary<string, string>();
            }
        }

        protected override void OnDataLoadedHandle(string data, string slotName)
        {
            base.OnDataLoadedHandle(data, slotName);

            SetJsonData(data);
        }

        public string JsonData
        {
            get
            {
                return JsonConvert.SerializeObject(cacheData);
            }
        }

        public byte[] JsonBytes
        {
            get
            {
                return StringToBytes(JsonData);
            }
        }

        byte[] StringToBytes(string data)
        {
            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // written bytes; BytesToString reads only the prefixed length, so trailing zeros are
            // ignored.
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(ms);
                writer.Write(data);
                writer.Close();
                ms.Close();

                return ms.GetBuffer();
            }
        }

        string BytesToString(byte[] bytes)
        {
            MemoryStream memStream = new MemoryStream(bytes);
            BinaryReader reader = new BinaryReader(memStream);
            return reader.ReadString();
        }
    }
}
