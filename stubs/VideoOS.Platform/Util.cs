// Stands in for the host SDK (VideoOS.Platform.Util: PluginManager, GuidUtil): how the host finds and loads
// plug-in assemblies, and its name-based ids. Loading is plain reflection over the folders given; no host behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using VideoOS.Platform.Admin;

namespace VideoOS.Platform.Util
{
    /// <summary>Name-based ids (SHA-1, version 5): the same namespace id and names always give the same id.</summary>
    public static class GuidUtil
    {
        public static Guid Create(Guid namespaceId, params string[] names)
        {
            var ns = namespaceId.ToByteArray();
            SwapByteOrder(ns);
            byte[] hash;
            using (var sha1 = SHA1.Create())
            {
                var input = new List<byte>(ns);
                foreach (var name in names ?? new string[0]) input.AddRange(Encoding.UTF8.GetBytes(name ?? ""));
                hash = sha1.ComputeHash(input.ToArray());
            }
            var id = new byte[16];
            Array.Copy(hash, id, 16);
            id[6] = (byte)((id[6] & 0x0F) | 0x50);
            id[8] = (byte)((id[8] & 0x3F) | 0x80);
            SwapByteOrder(id);
            return new Guid(id);
        }

        private static void SwapByteOrder(byte[] g)
        {
            Array.Reverse(g, 0, 4);
            Array.Reverse(g, 4, 2);
            Array.Reverse(g, 6, 2);
        }
    }

    /// <summary>Loads plug-in assemblies from folders that hold a plug-in definition file, and keeps the loaded plug-in definitions.</summary>
    public static class PluginManager
    {
        private static readonly List<PluginDefinition> _pluginDefinitions = new List<PluginDefinition>();

        /// <summary>The plug-in definitions the host has loaded or been handed.</summary>
        public static List<PluginDefinition> PluginDefinitions { get { lock (_pluginDefinitions) return _pluginDefinitions.ToList(); } }

        public static void Initialize() { }

        public static void Register(PluginDefinition pluginDefinition) { lock (_pluginDefinitions) _pluginDefinitions.Add(pluginDefinition); }

        /// <summary>The host's own plug-in folder: "Plugins" beside the running program.</summary>
        public static List<object> LoadCustomPlugins(Type type, string definitionFileName) =>
            LoadFromFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"), type, definitionFileName);

        /// <summary>Creates every public concrete class of the given type from the assemblies in each folder (the folder or below) that holds the definition file.</summary>
        public static List<object> LoadFromFolder(string folder, Type type, string definitionFileName)
        {
            var result = new List<object>();
            if (!Directory.Exists(folder)) return result;
            foreach (var definitionFile in Directory.GetFiles(folder, definitionFileName, SearchOption.AllDirectories))
            {
                foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(definitionFile), "*.dll"))
                {
                    Type[] types;
                    try { types = Assembly.LoadFrom(dll).GetExportedTypes(); }
                    catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is ReflectionTypeLoadException)
                    {
                        EnvironmentManager.Instance.Log(true, nameof(PluginManager), "Cannot load " + dll + ": " + ex.Message);
                        continue;
                    }
                    foreach (var t in types.Where(t => type.IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                    {
                        var instance = Activator.CreateInstance(t);
                        if (instance is PluginDefinition definition) Register(definition);
                        result.Add(instance);
                    }
                }
            }
            return result;
        }

        /// <summary>The item node of the given kind among the loaded plug-ins, or null.</summary>
        public static ItemNode GetItemNode(Guid kind)
        {
            var pending = new Stack<ItemNode>(PluginDefinitions.SelectMany(p => p.ItemNodes ?? new List<ItemNode>()));
            while (pending.Count > 0)
            {
                var node = pending.Pop();
                if (node.Kind == kind) return node;
                foreach (var child in node.ChildItemNodes ?? new List<ItemNode>()) pending.Push(child);
            }
            return null;
        }
    }
}
