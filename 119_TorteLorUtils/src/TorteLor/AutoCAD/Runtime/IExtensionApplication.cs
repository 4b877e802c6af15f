using System;

namespace TorteLor.AutoCAD.Runtime
{
    /// <summary>
    /// Declares a common interface to be implemented by 
    /// extension applications. Each Extension application
    /// will implement one or more application commands.
    /// </summary>
    public interface IExtensionApplication
    {
        //ObjectArx Initialize
        void Initialize();

        //ObjectArx terminate
        void Terminate();
    }

    #region Migrated Types
    /// <summary>
    /// An enumeration type used for marking AutoCAD-managed
    /// command functions. This type can be used only with 
    /// CommandMethodAttribute to define command function
    /// characteristics.
    /// </summary>
    [Flags]
    public enum QsCommandFlags
    {
        ActionMacro = 134217728,
        Defun = 2048,
        DocExclusiveLock = 1048576,
        DocReadLock = 524288,
        InProgress = 1024,
        Interruptible = 4194304,
        Modal = 0,
        NoActionRecording = 67108864,
        NoBlockEditor = 33554432,
        NoHistory = 8388608,
        NoInferConstraint = 1073741824,
        NoInternalLock = 131072,
        NoMultiple = 16,
        NoNewStack = 65536,
        NoOem = 256,
        NoPaperSpace = 64,
        NoPerspective = 8,
        NoTileMode = 32,
        NoUndoMarker = 16777216,
        Redraw = 4,
        Session = 2097152,
        TempShowDynDimension = -2147483648,
        Transparent = 1,
        Undefined = 512,
        UsePickSet = 2,
    }
    #endregion
}
