/*
 * Wraps a native spread configuration pointer with release through Dispose, and declares the
 * spread's margin type enum.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConSpread : IDisposable
  {
    private unsafe IMTConSpread* m_this;

    public unsafe CIMTConSpread(IMTConSpread* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConSpread* GetNative() => this.m_this;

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
    /// Backed by int, with four values 0 to 3 in declaration order; MARGIN_TYPE_FIRST and
    /// MARGIN_TYPE_LAST alias the first and the last of them.
    /// </summary>
    public enum EnSpreadMarginType
    {
      MARGIN_TYPE_VALUE,
      MARGIN_TYPE_MAXIMAL,
      MARGIN_TYPE_CME_INTER,
      MARGIN_TYPE_CME_INTRA,
      MARGIN_TYPE_FIRST = 0,
      MARGIN_TYPE_LAST = 3,
    }
  }
}
