using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Unity's asset loading for the config assets: each assets/NAME.json is one ScriptableObject named NAME,
    /// "$type" naming its class, the other keys its serialized fields. A reference to another asset is
    /// {"asset": "NAME"}; art and prefabs are null.
    /// </summary>
    public static class AssetLoader
    {
        /// <summary>
        /// Two passes: every asset is created before any is filled, so a reference may point to a
        /// file later in the order, or to the same file.
        /// </summary>
        public static Dictionary<string, ScriptableObject> LoadAll(string folder)
        {
            // Ordinal sorting gives the same load order on every machine, whatever order the file
            // system lists the files in.
            var files = Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal).ToList();
            // Every file is parsed before any asset is created, so one malformed file stops the
            // load with nothing created.
            var json = files.ToDictionary(Path.GetFileNameWithoutExtension, f => JObject.Parse(File.ReadAllText(f)));
            var assets = new Dictionary<string, ScriptableObject>();
            foreach (var (name, obj) in json)
            {
                var asset = ScriptableObject.CreateInstance(FindType((string)obj["$type"]));
                asset.name = name;
                assets[name] = asset;
            }

            var serializer = JsonSerializer.Create(new JsonSerializerSettings
            {
                ContractResolver = new UnityFields(),
                Converters = { new AssetReference(assets) },
                MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            });
            foreach (var (name, obj) in json)
            {
                // "$type" has already chosen the class; with metadata handling set to Ignore it
                // would otherwise be read as an ordinary key.
                obj.Remove("$type");
                using var reader = obj.CreateReader();
                // Populate fills the existing instance directly, so AssetReference applies only to
                // the fields inside it, never to the asset itself.
                serializer.Populate(reader, assets[name]);
            }
            return assets;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a full-name match is taken without the
        /// ScriptableObject check; only short-name matches are checked. The first match across
        /// assemblies wins.
        /// </summary>
        private static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.FullName == name || t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t))
            ?? throw new InvalidDataException("Unknown asset type " + name);

        /// <summary>Unity's field rules for the game's own classes; the engine's data types keep their JSON shape.</summary>
        private sealed class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                // Engine data types such as Vector3 or Color keep Json.NET's default members.
                if (type.Assembly == typeof(Object).Assembly) return base.GetSerializableMembers(type);
                var fields = new List<MemberInfo>();
                // Walks the base classes but stops at UnityEngine.Object, so the engine's own
                // fields on it are never mapped.
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Private [SerializeField] fields would otherwise not be read or written, because
                // the default resolver skips non-public members that have no JsonProperty.
                property.Readable = property.Writable = true;
                return property;
            }
        }

        /// <summary>
        /// Serves every field typed as a UnityEngine.Object. A JSON null stays null; anything else
        /// must name a loaded asset of a fitting type.
        /// </summary>
        private sealed class AssetReference : JsonConverter
        {
            private readonly Dictionary<string, ScriptableObject> assets;
            public AssetReference(Dictionary<string, ScriptableObject> assets) => this.assets = assets;

            public override bool CanConvert(Type type) => typeof(Object).IsAssignableFrom(type);

            public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.Null) return null;
                // The object must carry an "asset" key; a null name makes the TryGetValue lookup
                // throw.
                var name = (string)token["asset"];
                return assets.TryGetValue(name, out var asset) && type.IsInstanceOfType(asset)
                    ? asset
                    : throw new InvalidDataException($"No asset {name} of type {type.Name}");
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}
