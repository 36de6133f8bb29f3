/*
 * Declares the COM-visible contract a host uses to drive the view. The host creates and sizes a
 * main view and an overview inside its own windows, sets zoom and magnifier modes, and loads or
 * unloads VELLELIXFile documents and previews. It also selects, colours, highlights and disables
 * named items. The interface is dual, so callers can bind either through the vtable or late
 * through IDispatch. Several members pass yes/no choices as int rather than bool.
 */
using System;
using System.Runtime.InteropServices;   //need to include it to support runtime interop. E.g. in IntPtr
using System.Drawing;           //need to reference the assembly System.Drawing

using Fenvero.Properties;

using log4net;
using log4net.Config;

/// <summary>
/// Main interface class between RoSy and service program / application
/// </summary>
[InterfaceType(ComInterfaceType.InterfaceIsDual)]   //for COM in DLL interface
[Guid("07C55560-1BAA-42af-AC6C-85C19CB95744")]
public interface IRoSyVisionService {
  void SetBackgroundColor(System.Drawing.Color bgColor);
  void SetForegroundColor(System.Drawing.Color fgColor);

  /// <summary>
  /// hWndOwner is a native window handle, carried as IntPtr so that its width matches the process's
  /// pointer size.
  /// </summary>
  int CreateRoSyView(IntPtr hWndOwner);
  void SetSize(int w, int h);
  /// <summary>
  /// nSetVisible is an int flag, unlike Show3dView, which takes a bool.
  /// </summary>
  void SetVisibility(int nSetVisible);
  void SetFocus();
  void DestroyRoSyView();
  void PaintRoSy();

  int CreateOverview(IntPtr HwndOwner);
  void SetOverviewSize(int w, int h);
  void ShowOverview(int mode, int setFocus);
  void PaintOverview();
  void SetOverviewFocus();
  int DefineZoomRange(int minZoom, int maxZoom, int zoomIncr);
  int SetZoomLevel(int zoomLevel, int zoomValue);
  int GetPageZoom();
  int SetMagnifier(int mode);
  void PerformRectZoom();
  int LoadVELLELIXFile(string VELLELIXFilePath, int setFocus);
  int LoadPreviewFile(string VELLELIXFilePath);
  void SetPreviewBounds(int x, int y, int width, int height);

  int UnloadVELLELIXFile();
  int GetInfo(int what, int msgId);
  int GetPageSize();
  int GetPageHotSpots();
  /// <summary>
  /// data is an untyped pointer, and the signature alone does not say what it points to for a given
  /// value of what.
  /// </summary>
  int SetInfo(int what, IntPtr data);
  int SetHSSize(int incrORdecr);
  int PerformSelectItem(string itemText);
  int PerformDeselectItem(string itemText);
  int PerformDeselectAll();
  int ShowTextMessage(string msgText, int bDoUpdate);
  int SetGraphicOnly(int mode);
  void SetToolTipText(string key, string toolTip);
  void SetPreviewToolTipText(string key, string toolTip);
  string GetDependentElementText(string vellelixFile, string text);
  string GetAllDependentElementTexts(string vellelixFile);
  void Show3dView(bool visible);
  void ActivateTool(Int32 toolId);
  String GetPageHotSpotTexts();
  int PerformSelectItemX(string itemText, Boolean bDeselectOthers);
  /// <summary>
  /// Each colour setter targets an item by its text and also takes a colorMap string together with
  /// the Color.
  /// </summary>
  void SetColor(string itemText, Color color, string colorMap);
  void SetSelectionColor(string itemText, Color color, string colorMap);
  void SetHoverColor(string itemText, Color color, string colorMap);
  void SetSelectable(string itemText, Boolean isSelectable);
  int DisableItem(string itemToDisable);
  int HighlightItem(String itemToHighlight, Boolean doHightlight);
}
