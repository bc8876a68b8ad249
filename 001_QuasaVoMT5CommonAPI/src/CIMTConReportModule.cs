/*
 * Wraps a native report module pointer with the same Dispose-to-Release path, and declares two
 * bit-flag enums for snapshots and output types.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConReportModule : IDisposable
  {
    private unsafe IMTConReportModule* m_this;

    public unsafe CIMTConReportModule(IMTConReportModule* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConReportModule* GetNative() => this.m_this;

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
    /// Each snapshot value is one bit, so requests combine with |. For example, SNAPSHOT_USERS |
    /// SNAPSHOT_ORDERS is 1 + 16 = 17. SNAPSHOT_LAST (128) is the highest single bit, not a mask of
    /// all the bits.
    /// </summary>
    public enum EnSnapshots
    {
      SNAPSHOT_NONE = 0,
      SNAPSHOT_USERS = 1,
      SNAPSHOT_USERS_FULL = 2,
      SNAPSHOT_ACCOUNTS = 4,
      SNAPSHOT_ACCOUNTS_FULL = 8,
      SNAPSHOT_ORDERS = 16, // 0x00000010
      SNAPSHOT_ORDERS_FULL = 32, // 0x00000020
      SNAPSHOT_POSITIONS = 64, // 0x00000040
      SNAPSHOT_POSITIONS_FULL = 128, // 0x00000080
      SNAPSHOT_FIRST = 0,
      SNAPSHOT_LAST = 128, // 0x00000080
    }

    /// <summary>
    /// TYPE_ALL (3) is TYPE_HTML (1) | TYPE_TABLE (2), while TYPE_LAST stays at the highest single
    /// bit, 2.
    /// </summary>
    public enum EnTypes
    {
      TYPE_NONE = 0,
      TYPE_HTML = 1,
      TYPE_TABLE = 2,
      TYPE_FIRST = 0,
      TYPE_LAST = 2,
      TYPE_ALL = 3,
    }
  }
}
