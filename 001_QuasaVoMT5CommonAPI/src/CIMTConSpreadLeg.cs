/*
 * Wraps a native spread leg pointer, released through Dispose, and declares the enum for the leg's
 * mode.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConSpreadLeg : IDisposable
  {
    private unsafe IMTConSpreadLeg* m_this;

    public unsafe CIMTConSpreadLeg(IMTConSpreadLeg* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConSpreadLeg* GetNative() => this.m_this;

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
    /// Two values, LEG_MODE_SYMBOL (0) and LEG_MODE_FUTURES (1); the FIRST and LAST aliases bound
    /// exactly that range.
    /// </summary>
    public enum EnLegMode
    {
      LEG_MODE_SYMBOL,
      LEG_MODE_FUTURES,
      LEG_MODE_FIRST = 0,
      LEG_MODE_LAST = 1,
    }
  }
}
