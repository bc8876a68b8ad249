/*
 * Declares empty virtual hooks for group add, update, delete, clean by numeric id and sync, so an
 * event reaching a hook that a subclass does not override is ignored. Each hook has a private
 * delegate type with the same signature and a private field of that type.
 */
namespace QuasaVo.MT5CommonAPI
{
	public partial class ConGroupSinkBase : ConGroupSinkHandle
	{
		protected virtual unsafe void AddNative(IMTConGroup* group)
		{
		}

		protected virtual unsafe void UpdateNative(IMTConGroup* group)
		{
		}

		protected virtual unsafe void DeleteNative(IMTConGroup* group)
		{
		}

		protected virtual void CleanNative(ulong id)
		{
		}

		protected virtual void SyncNative()
		{
		}

		private ConGroupSinkBase.AddDelegate m_add;

		private ConGroupSinkBase.UpdateDelegate m_update;

		private ConGroupSinkBase.DeleteDelegate m_delete;

		private ConGroupSinkBase.CleanDelegate m_clean;

		private ConGroupSinkBase.SyncDelegate m_sync;

		private unsafe delegate void AddDelegate(IMTConGroup* group);

		private unsafe delegate void UpdateDelegate(IMTConGroup* group);

		private unsafe delegate void DeleteDelegate(IMTConGroup* group);

		private delegate void CleanDelegate(ulong id);

		private delegate void SyncDelegate();
	}
}
