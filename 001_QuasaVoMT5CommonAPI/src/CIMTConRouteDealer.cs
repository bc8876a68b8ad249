/*
 * Wraps a native route dealer pointer. The constructor stores it and GetNative returns it
 * unchanged. Dispose(true) reaches Destroy, which calls Release, and finalization is then
 * suppressed.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConRouteDealer : IDisposable
  {
    private unsafe IMTConRouteDealer* m_this;

    public unsafe CIMTConRouteDealer(IMTConRouteDealer* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConRouteDealer* GetNative() => this.m_this;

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
  }
}
