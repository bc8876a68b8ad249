/*
 * Wraps a native time configuration pointer, released through Dispose, and declares the
 * timetable's on/off mode.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConTime : IDisposable
  {
    private unsafe IMTConTime* m_this;

    public unsafe CIMTConTime(IMTConTime* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConTime* GetNative() => this.m_this;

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
    /// Backed by int, unlike the uint-based mode enums for reports and routes; TIME_MODE_FIRST and
    /// TIME_MODE_LAST alias 0 and 1.
    /// </summary>
    public enum EnTimeTableMode
    {
      TIME_MODE_DISABLED,
      TIME_MODE_ENABLED,
      TIME_MODE_FIRST = 0,
      TIME_MODE_LAST = 1,
    }
  }
}
