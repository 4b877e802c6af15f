// Stand-in for the part of the Teigha/ODA DWG binding (Teigha.TD) that part 039 does not hold; compiled into 039.
// Only the members that the code calls, written from their callers; the native engine is not rebuilt: members
// return empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
  partial class OdDbHostAppServices {
    /// <summary>
    /// Returns null in this stub, unlike Teigha, which gives a folder path for temporary files.
    /// </summary>
    public virtual string getTempPath() { return default; }
    public virtual string getAppUserName() { return default; }
    /// <summary>
    /// The createDatabase and readFile overloads return null in this stub, unlike Teigha, which
    /// gives a new or loaded database.
    /// </summary>
    public virtual Teigha.TD.OdDbDatabase createDatabase(bool a0) { return default; }
    public virtual Teigha.TD.OdDbDatabase createDatabase() { return default; }
    public virtual bool getPassword(string a0, bool a1, ref string a2) { return default; }
    public virtual uint educationalPlotStamp() { return default; }
    public virtual void getThumbSize(out uint a0, out uint a1) { a0 = default; a1 = default; }
    /// <summary>
    /// Returns null in this stub, unlike Teigha, which searches for the file and gives its path, or
    /// an empty string when nothing is found.
    /// </summary>
    public virtual string findFile(string a0) { return default; }
    /// <summary>
    /// The warning overloads ignore their arguments and do nothing in this stub.
    /// </summary>
    public void warning(string a0) { }
    public void warning(string a0, string a1) { }
    public virtual Teigha.Core.OdGsDevice gsBitmapDevice(Teigha.Core.OdRxObject a0, Teigha.Core.OdRxObject a1, uint a2) { return default; }
    public virtual Teigha.Core.OdGsDevice gsBitmapDevice(Teigha.Core.OdRxObject a0, Teigha.Core.OdRxObject a1) { return default; }
    public virtual Teigha.Core.OdGsDevice gsBitmapDevice(Teigha.Core.OdRxObject a0) { return default; }
    public virtual Teigha.Core.OdGsDevice gsBitmapDevice() { return default; }
    public string getAppUserName(Teigha.Core.UserNameFormat a0) { return default; }
    public virtual Teigha.Core.OdRxClass databaseClass() { return default; }
    public Teigha.TD.OdDbDatabase createDatabase(bool a0, Teigha.Core.MeasurementValue a1) { return default; }
    public Teigha.TD.OdDbDatabase readFile(Teigha.Core.OdStreamBuf a0, bool a1, bool a2, string a3) { return default; }
    public Teigha.TD.OdDbDatabase readFile(Teigha.Core.OdStreamBuf a0, bool a1, bool a2) { return default; }
    public Teigha.TD.OdDbDatabase readFile(Teigha.Core.OdStreamBuf a0, bool a1) { return default; }
    public Teigha.TD.OdDbDatabase readFile(Teigha.Core.OdStreamBuf a0) { return default; }
    public Teigha.TD.OdDbDatabase recoverFile(Teigha.Core.OdStreamBuf a0, Teigha.TD.OdDbAuditInfo a1, string a2) { return default; }
    public Teigha.TD.OdDbDatabase recoverFile(Teigha.Core.OdStreamBuf a0, Teigha.TD.OdDbAuditInfo a1) { return default; }
    public virtual Teigha.TD.OdDbLayoutManager layoutManager() { return default; }
    public virtual Teigha.Core.OdDbBaseHostAppServices getDgnHostAppServices() { return default; }
    public virtual Teigha.Core.OdStreamBuf getHistoryFile(Teigha.TD.OdDbDatabase a0) { return default; }
    public virtual string fixName(Teigha.TD.OdDbSymbolTableRecord a0) { return default; }
    public virtual Teigha.Core.OdRxObject queryX(Teigha.Core.OdRxClass a0) { return default; }
    public virtual Teigha.Core.OdRxClass isA() { return default; }
    public virtual string findFile(string a0, Teigha.Core.OdRxObject a1) { return default; }
    public virtual Teigha.Core.OdDbHostAppProgressMeter newProgressMeter() { return default; }
    public virtual void releaseProgressMeter(Teigha.Core.OdDbHostAppProgressMeter a0) { }
    public void warning(Teigha.Core.OdResult a0) { }
    public void warning(string a0, Teigha.Core.OdResult a1) { }
    public virtual Teigha.Core.OdStreamBuf newUndoStream() { return default; }
    public virtual bool ttfFileNameByDescriptor(Teigha.Core.OdTtfDescriptor a0, ref string a1) { return default; }
    public virtual string findFile(string a0, Teigha.Core.OdRxObject a1, Teigha.Core.OdDbBaseHostAppServices.FindFileHint a2) { return default; }
    public virtual int numThreads(Teigha.Core.MultiThreadedMode a0) { return default; }
    public virtual int getEnv(string a0, ref string a1) { return default; }
    public virtual int setEnv(string a0, string a1) { return default; }
  }
}
