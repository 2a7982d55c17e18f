/*
 * Holds the sync timer flag as one of two shared instances that convert implicitly to and from
 * bool.
 */
namespace KeyConfig.Config
{
	class SyncTimer
	{
		#region Singleton
		internal static readonly SyncTimer On	= new SyncTimer( true );
		internal static readonly SyncTimer Off	= new SyncTimer( false );
		#endregion

		private bool value	= true;
		private SyncTimer( bool value )
		{
			this.value	= value;
		}

		internal string Expression
		{
			get {
				return	value ? "1" : "0";
			}
		}
		
		#region implicit operator
		/// <summary>
		/// Converting a null SyncTimer to bool throws NullReferenceException.
		/// </summary>
		public static implicit operator bool( SyncTimer sync ) { return sync.value; }
		public static implicit operator SyncTimer( bool value ) { return ( value ) ? SyncTimer.On : SyncTimer.Off; }
		#endregion
	}
}
