using System;
using Teigha.Core;
using Teigha.TD;
using QualenixLib.Extensions;

namespace QualenixLib.Utils
{
    /// <summary>
    /// Helpers for symbol names and command-line selection input.
    /// </summary>
    public static class Qualenix
    {
        /// <summary>
        /// Return the name of a symbol table record, given id
        /// </summary>
        public static string GetSymbolName(OdDbObjectId id)
        {
            // A null record, for example when the id is not a symbol table record, yields an empty
            // name.
            OdDbSymbolTableRecord pRec = QualenixExtensions.OpenAs<OdDbSymbolTableRecord>(id);

            if (null == pRec)
            {
                return string.Empty;
            }

            string name = pRec.getName();
            pRec.Dispose();

            return name;
        }

        /// <summary>
        /// This method removes the underline prefix that marks a command as 
        /// an Autocad English command whose name should not be localized by the editor
        /// </summary>
        public static string DelocalizeCadInput(string cmd)
        {
            //if the input is not meaningful return the input
            if (string.IsNullOrEmpty(cmd))
                return cmd;

            //the underline prefix marks a command as an English command 
            //whose name should not be localized by the editor
            if (cmd.StartsWith("_"))
                return cmd;

            // Example: "W" becomes "_W" and "_W" stays as it is, so both spellings compare equal.
            return "_" + cmd;
        }

        /// <summary>
        /// Determines if input selectState is equals to the command enum choice 
        /// </summary>
        public static bool EqualsCadInput(this string selIn, string selMode)
        {
            //de-localize the command and the enum
            string cmdIn = DelocalizeCadInput(selIn);
            // Both sides are prefixed, so "w" matches "_W" once case is ignored.
            string cmdMode = DelocalizeCadInput(selMode);

            //compare and return the result
            return cmdIn.Equals(cmdMode, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// An empty string means a single pick and gives kPoint; unknown text gives null. A null
        /// mode throws on the Equals call.
        /// </summary>
        public static OdDbVisualSelection.Mode? StringToQualenixSelectionMode(string mode)
        {
            OdDbVisualSelection.Mode? resMode = null;
            if (mode == string.Empty)
            {
                return OdDbVisualSelection.Mode.kPoint;
            }

            if (mode.EqualsCadInput("W"))
                resMode = OdDbVisualSelection.Mode.kWindow;
            else if (mode.EqualsCadInput("WP"))
                resMode = OdDbVisualSelection.Mode.kWPoly;
            else if (mode.EqualsCadInput("C"))
                resMode = OdDbVisualSelection.Mode.kCrossing;
            else if (mode.EqualsCadInput("CP"))
                resMode = OdDbVisualSelection.Mode.kCPoly;
            else if (mode.EqualsCadInput("F"))
                resMode = OdDbVisualSelection.Mode.kFence;
            return resMode;
        }
    }
}
