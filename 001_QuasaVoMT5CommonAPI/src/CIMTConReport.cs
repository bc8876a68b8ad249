/*
 * Holds a native report configuration pointer, returns it through GetNative, releases it through
 * Dispose, and declares the report's enabled/disabled mode.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConReport : IDisposable
  {
    private unsafe IMTConReport* m_this;

    public unsafe CIMTConReport(IMTConReport* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConReport* GetNative() => this.m_this;

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        this.Destroy();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Backed by uint; REPORT_FIRST and REPORT_LAST alias 0 and 1, the whole valid range.
    /// </summary>
    public enum EnReportMode : uint
    {
      REPORT_DISABLED,
      REPORT_ENABLED,
      REPORT_FIRST = 0,
      REPORT_LAST = 1,
    }
  }
}
