// Stand-in for the Teigha/ODA CAD engine's managed core (Teigha.Core), which is not available here.
// Only the members that the code calls, written from their callers; the engine is not rebuilt: members return
// empty handles and default values.
using System;
using System.Runtime.InteropServices;

namespace Teigha.Core {
  public enum DwgVersion {
    kDHL_1002,
    kDHL_1003,
    kDHL_1005,
    kDHL_1008,
    kDHL_1011,
    vAC09,
    vAC10,
    vAC12,
    vAC13,
    vAC14,
    vAC15,
    vAC18,
    vAC21,
    vAC24,
    vAC27,
  }
}
