using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VideoOS.Mobile.Helpers
{
    /// <summary> Interface for registry helper. </summary>
    public interface IRegistryHelper
    {
        /// <summary> Gets or sets the registry subkey name. </summary>
        string SubKeyName { get; set; }

        /// <summary> Gets the registry. </summary>
        ModifyRegistry Registry { get; }

        /// <summary> Delete the key. </summary>
        /// <param name="key">The key.</param>
        bool DeleteKey(string key);

        /// <summary> Delete tree. </summary>
        /// <param name="key">The key.</param>
        bool DeleteSubKeyTree(string key);

        /// <summary> Gets the explicit registry entry. </summary>
        /// <param name="hive">The hive.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="regView">The registry view.</param>
        ModifyRegistry GetExplicitRegistryEntry(RegistryHive hive, string subKey, RegistryView regView = RegistryView.Default);

        /// <summary> Gets the explicit registry entry. </summary>
        /// <param name="subKey">The sub key.</param>
        ModifyRegistry GetExplicitRegistryEntry(string subKey);

        /// <summary> Gets a relative registry entry. </summary>
        /// <param name="relativeSubKey">The relative sub key.</param>
        ModifyRegistry GetRelativeRegistryEntry(string relativeSubKey);

        /// <summary> Check if entry contains value. </summary>
        /// <typeparam name="T">any type</typeparam>
        /// <param name="entryName">name of entry</param>
        /// <param name="checker">func to use</param>
        bool HasValue<T>(string entryName, RegistryHelperBase.CheckValue<T> checker);

        /// <summary> Initialize a ServerId. </summary>
        /// <param name="name">Registry key identifier</param>
        /// <param name="initialValue">Initial value</param>
        Guid InitServerId(string name, Guid initialValue);

        /// <summary> Initialize a textbox with a value from a registry entry. </summary>
        /// <param name="textBox">textbox to read value from and assign to</param>
        /// <param name="entryName">Registry key identifier</param>
        string InitTextBox(TextBox textBox, string entryName);

        /// <summary> Initialize a string with a value from a registry entry. </summary>
        /// <param name="value">default value</param>
        /// <param name="entryName">Registry key identifier</param>
        string InitValue(string value, string entryName);

        /// <summary> Read simple string value. </summary>
        /// <param name="name">Registry key identifier</param>
        string Read(string name);

        /// <summary> Sets account rights. </summary>
        /// <param name="userName">Name of the user.</param>
        bool SetAccountRights(string userName);

        /// <summary> Write an entry. </summary>
        /// <param name="entryName">Not null</param>
        /// <param name="entryValue">Not null</param>
        bool Write(string entryName, object entryValue);
    }
}
