using System;


namespace QuasaVo.MT5CommonAPI
{
	/// <summary>Interface of the client record operation object</summary>
	public partial class CIMTUser : IDisposable
	{
		/// <summary>client applications with connection types</summary>
		public enum EnUsersConnectionTypes
		{
			/// <summary>standart client</summary>
			USER_TYPE_CLIENT,
			/// <summary>windows mobile client</summary>
			USER_TYPE_CLIENT_WINMOBILE,
			/// <summary>windows phone client</summary>
			USER_TYPE_CLIENT_WINPHONE,
			/// <summary>ActiveX API client</summary>
			USER_TYPE_CLIENT_API_WEB,
			/// <summary>iPhone client</summary>
			USER_TYPE_CLIENT_IPHONE,
			/// <summary>android client</summary>
			USER_TYPE_CLIENT_ANDROID,
			/// <summary>blackberry client</summary>
			USER_TYPE_CLIENT_BLACKBERRY,
			/// <summary>web terminal for end users</summary>
			USER_TYPE_CLIENT_WEB = 11,
			/// <summary>administrator client</summary>
			USER_TYPE_ADMIN = 32,
			/// <summary>manager client</summary>
			USER_TYPE_MANAGER,
			/// <summary>manager API client</summary>
			USER_TYPE_MANAGER_API,
			/// <summary>admin API client</summary>
			USER_TYPE_ADMIN_API = 36,
			/// <summary>web terminal for managers</summary>
			USER_TYPE_MANAGER_API_WEB,
			/// <summary>
			/// Members without a number take the previous value plus one, so reordering changes
			/// their values. The range is sparse: 7-10, 12-31 and 35 are unassigned, so an in-range
			/// value need not be defined.
			/// </summary>
			USER_TYPE_FIRST = 0,
			USER_TYPE_LAST = 37
		}

		/// <summary>password types</summary>
		public enum EnUsersPasswords
		{
			/// <summary>main password</summary>
			USER_PASS_MAIN,
			/// <summary>investor password</summary>
			USER_PASS_INVESTOR,
			/// <summary>API password</summary>
			USER_PASS_API,
			/// <summary>
			/// The three members are numbered implicitly 0 to 2, so USER_PASS_LAST is the API
			/// password.
			/// </summary>
			USER_PASS_FIRST = 0,
			USER_PASS_LAST = 2
		}

		/// <summary>
		/// These are 64-bit flags, and bit 4096 is unassigned. USER_RIGHT_DEFAULT 355 =
		/// 256|64|32|2|1, which is REPORTS, EXPERT, TRAILING, PASSWORD and ENABLED. USER_RIGHT_ALL
		/// 12159 holds every flag except OBSOLETE (128) and API_ENABLED (16384).
		/// </summary>
		public enum EnUsersRights : ulong
		{
			/// <summary>none</summary>
			USER_RIGHT_NONE = 0,
			/// <summary>enabled</summary>
			USER_RIGHT_ENABLED = 1,
			/// <summary>user need to change password</summary>
			USER_RIGHT_PASSWORD = 2,
			/// <summary>trade disabled</summary>
			USER_RIGHT_TRADE_DISABLED = 4,
			/// <summary>investor</summary>
			USER_RIGHT_INVESTOR = 8,
			/// <summary>confirmed</summary>
			USER_RIGHT_CONFIRMED = 16,
			/// <summary>trailing enabled</summary>
			USER_RIGHT_TRAILING = 32,
			/// <summary>expert enabled</summary>
			USER_RIGHT_EXPERT = 64,
			/// <summary>reserved for obsolete mobile trading interface</summary>
			USER_RIGHT_OBSOLETE = 128,
			/// <summary>auto reports enabled</summary>
			USER_RIGHT_REPORTS = 256,
			/// <summary>read only</summary>
			USER_RIGHT_READONLY = 512,
			/// <summary>need to reset password</summary>
			USER_RIGHT_RESET_PASS = 1024,
			/// <summary>OTP</summary>
			USER_RIGHT_OTP_ENABLED = 2048,
			/// <summary>account sponsored by hosting</summary>
			USER_RIGHT_SPONSORED_HOSTING = 8192,
			/// <summary>WebAPI</summary>
			USER_RIGHT_API_ENABLED = 16384,
			/// <summary>default rights (account is enabled and password change is required)</summary>
			USER_RIGHT_DEFAULT = 355,
			/// <summary>all rights</summary>
			USER_RIGHT_ALL = 12159
		}
		private void DestroyNative()
		{
			Release();
		}
		public unsafe CIMTUser(IMTUser* ptr)
		{
			this.m_this = ptr;
		}
		public unsafe IMTUser* GetNative()
		{
			return this.m_this;
		}
		protected unsafe virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Release();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private unsafe IMTUser* m_this;
	}
}
