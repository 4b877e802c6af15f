// Part of the Teigha/ODA DWG binding stand-in, compiled into part 039: the director members of OdDbHostAppServices
// that the part's files use but do not hold (its constructors, the delegate fields that SwigDirectorConnect fills,
// and delegate types 50 to 78, written from the callback methods they wrap). No native engine calls them back here.
using System;
using System.Runtime.InteropServices;

namespace Teigha.TD {
public partial class OdDbHostAppServices {
  /// <summary>
  /// The body is empty: this stub only hands the pointer to the base constructor, unlike the
  /// SWIG-generated binding, whose constructor also stores it in the class's own handle.
  /// </summary>
  public OdDbHostAppServices(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }

  public OdDbHostAppServices() : this(TD_DbPINVOKE.new_OdDbHostAppServices(), true) {
    SwigDirectorConnect();
  }

  private SwigDelegateOdDbHostAppServices_0 swigDelegate0;
  private SwigDelegateOdDbHostAppServices_1 swigDelegate1;
  private SwigDelegateOdDbHostAppServices_2 swigDelegate2;
  private SwigDelegateOdDbHostAppServices_3 swigDelegate3;
  private SwigDelegateOdDbHostAppServices_4 swigDelegate4;
  private SwigDelegateOdDbHostAppServices_5 swigDelegate5;
  private SwigDelegateOdDbHostAppServices_6 swigDelegate6;
  private SwigDelegateOdDbHostAppServices_7 swigDelegate7;
  private SwigDelegateOdDbHostAppServices_8 swigDelegate8;
  private SwigDelegateOdDbHostAppServices_9 swigDelegate9;
  private SwigDelegateOdDbHostAppServices_10 swigDelegate10;
  private SwigDelegateOdDbHostAppServices_11 swigDelegate11;
  private SwigDelegateOdDbHostAppServices_12 swigDelegate12;
  private SwigDelegateOdDbHostAppServices_13 swigDelegate13;
  private SwigDelegateOdDbHostAppServices_14 swigDelegate14;
  private SwigDelegateOdDbHostAppServices_15 swigDelegate15;
  private SwigDelegateOdDbHostAppServices_16 swigDelegate16;
  private SwigDelegateOdDbHostAppServices_17 swigDelegate17;
  private SwigDelegateOdDbHostAppServices_18 swigDelegate18;
  private SwigDelegateOdDbHostAppServices_19 swigDelegate19;
  private SwigDelegateOdDbHostAppServices_20 swigDelegate20;
  private SwigDelegateOdDbHostAppServices_21 swigDelegate21;
  private SwigDelegateOdDbHostAppServices_22 swigDelegate22;
  private SwigDelegateOdDbHostAppServices_23 swigDelegate23;
  private SwigDelegateOdDbHostAppServices_24 swigDelegate24;
  private SwigDelegateOdDbHostAppServices_25 swigDelegate25;
  private SwigDelegateOdDbHostAppServices_26 swigDelegate26;
  private SwigDelegateOdDbHostAppServices_27 swigDelegate27;
  private SwigDelegateOdDbHostAppServices_28 swigDelegate28;
  private SwigDelegateOdDbHostAppServices_29 swigDelegate29;
  private SwigDelegateOdDbHostAppServices_30 swigDelegate30;
  private SwigDelegateOdDbHostAppServices_31 swigDelegate31;
  private SwigDelegateOdDbHostAppServices_32 swigDelegate32;
  private SwigDelegateOdDbHostAppServices_33 swigDelegate33;
  private SwigDelegateOdDbHostAppServices_34 swigDelegate34;
  private SwigDelegateOdDbHostAppServices_35 swigDelegate35;
  private SwigDelegateOdDbHostAppServices_36 swigDelegate36;
  private SwigDelegateOdDbHostAppServices_37 swigDelegate37;
  private SwigDelegateOdDbHostAppServices_38 swigDelegate38;
  private SwigDelegateOdDbHostAppServices_39 swigDelegate39;
  private SwigDelegateOdDbHostAppServices_40 swigDelegate40;
  private SwigDelegateOdDbHostAppServices_41 swigDelegate41;
  private SwigDelegateOdDbHostAppServices_42 swigDelegate42;
  private SwigDelegateOdDbHostAppServices_43 swigDelegate43;
  private SwigDelegateOdDbHostAppServices_44 swigDelegate44;
  private SwigDelegateOdDbHostAppServices_45 swigDelegate45;
  private SwigDelegateOdDbHostAppServices_46 swigDelegate46;
  private SwigDelegateOdDbHostAppServices_47 swigDelegate47;
  private SwigDelegateOdDbHostAppServices_48 swigDelegate48;
  private SwigDelegateOdDbHostAppServices_49 swigDelegate49;
  private SwigDelegateOdDbHostAppServices_50 swigDelegate50;
  private SwigDelegateOdDbHostAppServices_51 swigDelegate51;
  private SwigDelegateOdDbHostAppServices_52 swigDelegate52;
  private SwigDelegateOdDbHostAppServices_53 swigDelegate53;
  private SwigDelegateOdDbHostAppServices_54 swigDelegate54;
  private SwigDelegateOdDbHostAppServices_55 swigDelegate55;
  private SwigDelegateOdDbHostAppServices_56 swigDelegate56;
  private SwigDelegateOdDbHostAppServices_57 swigDelegate57;
  private SwigDelegateOdDbHostAppServices_58 swigDelegate58;
  private SwigDelegateOdDbHostAppServices_59 swigDelegate59;
  private SwigDelegateOdDbHostAppServices_60 swigDelegate60;
  private SwigDelegateOdDbHostAppServices_61 swigDelegate61;
  private SwigDelegateOdDbHostAppServices_62 swigDelegate62;
  private SwigDelegateOdDbHostAppServices_63 swigDelegate63;
  private SwigDelegateOdDbHostAppServices_64 swigDelegate64;
  private SwigDelegateOdDbHostAppServices_65 swigDelegate65;
  private SwigDelegateOdDbHostAppServices_66 swigDelegate66;
  private SwigDelegateOdDbHostAppServices_67 swigDelegate67;
  private SwigDelegateOdDbHostAppServices_68 swigDelegate68;
  private SwigDelegateOdDbHostAppServices_69 swigDelegate69;
  private SwigDelegateOdDbHostAppServices_70 swigDelegate70;
  private SwigDelegateOdDbHostAppServices_71 swigDelegate71;
  private SwigDelegateOdDbHostAppServices_72 swigDelegate72;
  private SwigDelegateOdDbHostAppServices_73 swigDelegate73;
  private SwigDelegateOdDbHostAppServices_74 swigDelegate74;
  private SwigDelegateOdDbHostAppServices_75 swigDelegate75;
  private SwigDelegateOdDbHostAppServices_76 swigDelegate76;
  private SwigDelegateOdDbHostAppServices_77 swigDelegate77;
  private SwigDelegateOdDbHostAppServices_78 swigDelegate78;

  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_50();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_51(global::System.IntPtr pStreamBuf, bool allowCPConversion, bool partialLoad, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_52(global::System.IntPtr pStreamBuf, bool allowCPConversion, bool partialLoad);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_53(global::System.IntPtr pStreamBuf, bool allowCPConversion);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_54(global::System.IntPtr pStreamBuf);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_55(global::System.IntPtr pStreamBuf, global::System.IntPtr pAuditInfo, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_56(global::System.IntPtr pStreamBuf, global::System.IntPtr pAuditInfo);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_57(global::System.IntPtr pStreamBuf);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_58([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad, int shareMode, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_59([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad, int shareMode);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_60([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion, bool partialLoad);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_61([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename, bool allowCPConversion);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_62([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string filename);
  public delegate void SwigDelegateOdDbHostAppServices_63(int warningOb, global::System.IntPtr objectId);
  public delegate void SwigDelegateOdDbHostAppServices_64(string warnVisGroup, int warningOb, global::System.IntPtr objectId);
  public delegate void SwigDelegateOdDbHostAppServices_65(global::System.IntPtr err);
  public delegate void SwigDelegateOdDbHostAppServices_66(string warnVisGroup, global::System.IntPtr err);
  public delegate bool SwigDelegateOdDbHostAppServices_67();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_68();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_69();
  public delegate bool SwigDelegateOdDbHostAppServices_70([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string dwgName, bool isXref, ref global::System.IntPtr password);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_71();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_72();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_73();
  public delegate uint SwigDelegateOdDbHostAppServices_74();
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_75();
  public delegate void SwigDelegateOdDbHostAppServices_76(out uint nWidth, out uint nHeight);
  public delegate global::System.IntPtr SwigDelegateOdDbHostAppServices_77(global::System.IntPtr arg0);
  [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] public delegate string SwigDelegateOdDbHostAppServices_78(global::System.IntPtr pRecord);
}
}
