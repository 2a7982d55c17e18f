/*
 * Holds a boolean setting as one of two shared instances that convert implicitly to and from bool
 * and write themselves as "1" or "0".
 */
namespace KeyConfig.Config
{
	class ScreenFilter
	{
		#region Singleton
		internal static readonly ScreenFilter On	= new ScreenFilter( true );
		internal static readonly ScreenFilter Off	= new ScreenFilter( false );
		#endregion

		private bool value	= true;
		private ScreenFilter( bool value )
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
		public static implicit operator bool( ScreenFilter scfilter ) { return scfilter.value; }
		/// <summary>
		/// Returns a shared instance rather than creating one.
		/// </summary>
		public static implicit operator ScreenFilter( bool value ) { return ( value ) ? ScreenFilter.On : ScreenFilter.Off; }
		#endregion
	}
}
