/*
 * Wraps a native plugin configuration pointer with release through Dispose, and declares its flag
 * and mode enums.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConPlugin : IDisposable
  {
    private unsafe IMTConPlugin* m_this;

    public unsafe CIMTConPlugin(IMTConPlugin* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConPlugin* GetNative() => this.m_this;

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
    /// Bit flags: PLUGIN_FLAG_ALL (3) is MAN_CONFIG (1) | PROFILING (2), so test a single flag with
    /// (value &amp; flag) != 0.
    /// </summary>
    public enum EnPluginFlags
    {
      PLUGIN_FLAG_MAN_CONFIG = 1,
      PLUGIN_FLAG_PROFILING = 2,
      PLUGIN_FLAG_NONE = 0,
      PLUGIN_FLAG_ALL = 3,
    }

    public enum EnPluginMode
    {
      PLUGIN_DISABLED,
      PLUGIN_ENABLED,
      PLUGIN_FIRST = 0,
      PLUGIN_LAST = 1,
    }
  }
}
