using System;
using System.Runtime.InteropServices;

namespace WelveDex.UserControls {
  partial class DwgPreviewControl {
    public bool IsInteractionEnabled() { return default; }
    public void DisableInteraction() { }
    public void EnableInteraction() { }
    public bool GetPointWindow(out Teigha.Core.OdGePoint3d a0, out Teigha.Core.OdGePoint3d a1) { a0 = default; a1 = default; return default; }
    public bool GetPoint(string a0, out Teigha.Core.OdGePoint3d a1) { a1 = default; return default; }
    public void CreateViews(Teigha.TD.OdDbDatabase a0, global::WelveDex.Various.SessionData a1) { }
    public void StartOpening() { }
    public void InitPartStructure(TopNet.Part a0) { }
    public void SetPartsTreeControl(global::WelveDex.UserControls.PartsTreeControl a0) { }
    public void Regen() { }
    public void EndOpening() { }
    public void ZoomExtents() { }
    public int SelectEntity(string a0, out Teigha.TD.OdDbObjectId a1, out Teigha.Core.OdGePoint3d a2) { a1 = default; a2 = default; return default; }
    public void TestSection() { }
    public void UpdateSnapMode() { }
    public void Regen3() { }
    public void UpdateBackground() { }
    public void ZoomWindow(Teigha.Core.OdGePoint3d a0, Teigha.Core.OdGePoint3d a1) { }
    public void ZoomWindow() { }
    public void SetView(global::WelveDex.Forms.ViewDirection a0) { }
    public void ShadeMode(int a0) { }
    public string Distance() { return default; }
    public string Angle() { return default; }
    public string Radius() { return default; }
    public string Dimension(bool a0) { return default; }
    public void UpdateUnderMouseCheck() { }
    public double MouseWheelScaleFactor { get; set; }
    public void Resized() { }
    public void ZoomIn() { }
    public void ZoomOut() { }
    public void SetGameMode(bool a0) { }
    public void SetViewPerspective(bool a0) { }
    public void SetUcsIcon(int a0) { }
    public void SetViewWidget(bool a0) { }
    public Teigha.Core.OdGsView GetActiveView() { return default; }
    public object DeleteViews() { return default; }
    public object GetView(int a0) { return default; }
    public int SelectEntities(string a0, Teigha.Core.OdGePoint3d[] a1, Teigha.TD.OdResBuf a2, out Teigha.TD.OdDbObjectIdArray a3) { a3 = default; return default; }
  }
}
