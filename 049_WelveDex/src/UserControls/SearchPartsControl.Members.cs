using System;
using System.Runtime.InteropServices;

namespace WelveDex.UserControls {
  partial class SearchPartsControl {
    public void BindPartsControls(DwgParts.PartManager a0, global::WelveDex.UserControls.PartsTreeControl a1) { }
    public void ReadAttribTxt(string a0) { }
    public void UpdAttributes() { }
  }
}
