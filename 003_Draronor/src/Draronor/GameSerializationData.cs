/*
 * Turns the app settings and sound settings into one JSON string and back, using Json.NET with
 * type names written wherever a value's type differs from its declared type. The restore path
 * first checks every "$type" in the text against AppSettings.SerializationTypes. It then
 * deserializes, swaps in both objects together, and calls OnDeserialized. Both directions swallow
 * exceptions: serializing then returns null, and restoring leaves the current settings unchanged.
 */
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Draronor
{
    [DataContract]
    public class GameSerializationData
    {
        /// <summary>
        /// These fields are private, but Json.NET includes any member marked [DataMember] whatever
        /// its access, so both are written and read.
        /// </summary>
        [DataMember] private DraronorSettings DraronorSettings;
        [DataMember] private AppSettings AppSettings;

        private GameSerializationData()
        {
        }

        public static void DeserializeFromStringAndRestoreToGame(string s)
        {
            try
            {
                if (!HasOnlyKnownTypeNames(s))
                {
                    return;
                }

                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.TypeNameHandling = TypeNameHandling.Auto;
                // Replace makes collections created by field initialisers, such as
                // CurrentGameData, get swapped for the deserialized ones instead of being added
                // to.
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                GameSerializationData data = JsonConvert.DeserializeObject<GameSerializationData>(s, settings);
                // Both objects must be present, so a text holding only one of them leaves both
                // current settings in place and never mixes two saves.
                if (data.AppSettings != null && data.DraronorSettings != null)
                {
                    AppSettingsManager.AppSettings = data.AppSettings;
                    AppSettingsManager.DraronorSettings = data.DraronorSettings;
                    AppSettingsManager.AppSettings.OnDeserialized();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks every token and returns false as soon as a "$type" value is not a string or
        /// resolves to a type outside SerializationTypes; text with no "$type" at all passes.
        /// </summary>
        private static bool HasOnlyKnownTypeNames(string s)
        {
            var binder = new DefaultSerializationBinder();
            using (var reader = new JsonTextReader(new StringReader(s)))
            {
                while (reader.Read())
                {
                    if (reader.TokenType != JsonToken.PropertyName || (string)reader.Value != "$type")
                    {
                        continue;
                    }

                    reader.Read();
                    string fullName = reader.Value as string;
                    if (fullName == null)
                    {
                        return false;
                    }

                    // Finds the first comma outside square brackets, which separates the type name
                    // from the assembly. Example: in
                    // "System.Collections.Generic.List`1[[System.Int32, mscorlib]], mscorlib" the
                    // inner comma sits at depth 2, so the split falls after "]]", giving the full
                    // generic name and "mscorlib".
                    int depth = 0, comma = -1;
                    for (int i = 0; i < fullName.Length && comma < 0; i++)
                    {
                        char c = fullName[i];
                        if (c == '[') depth++;
                        else if (c == ']') depth--;
                        else if (c == ',' && depth == 0) comma = i;
                    }

                    string typeName = comma < 0 ? fullName.Trim() : fullName.Substring(0, comma).Trim();
                    string assemblyName = comma < 0 ? null : fullName.Substring(comma + 1).Trim();

                    // A name the binder cannot resolve either throws, which ends in the caller's
                    // catch, or gives a type missing from the list; both stop the restore.
                    Type type = binder.BindToType(assemblyName, typeName);
                    if (Array.IndexOf(AppSettings.SerializationTypes, type) < 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Returns null when either settings object is missing or serialization throws, so callers
        /// must handle null.
        /// </summary>
        public static string SerializeToString()
        {
            try
            {
                if (AppSettingsManager.AppSettings == null || AppSettingsManager.DraronorSettings == null)
                {
                    return null;
                }

                var save = new GameSerializationData()
                {
                    DraronorSettings = AppSettingsManager.DraronorSettings,
                    AppSettings = AppSettingsManager.AppSettings
                };

                var saveString = JsonConvert.SerializeObject(save, new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.Auto,
                        ObjectCreationHandling = ObjectCreationHandling.Replace,
                    }
                );
                return saveString;
            }
            catch
            {
            }

            return null;
        }
    }
}
