/*
 * Wraps a native game pad layer. The constructor creates the DirectInput object first and then the
 * game pad for a window handle, and throws if either call returns anything but DirectInputOK. The
 * status properties ask the native layer again on every read, and disposal deletes the game pad
 * before the DirectInput object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace KeyConfig.GamePadApi
{
	public class GamePad : IDisposable
	{
		#region variable

		private bool _disposed;
		private bool _directInputCreated;

		[Obsolete]
		public bool DirectXCreated
		{
			get { return false; }
		}

		public bool DirectInputCreated
		{
			get { return _directInputCreated; }
		}

		public bool DeviceFound
		{
			get
			{
				bool bresult = false;
				GamePadApi.IsGamePadFound(ref bresult);
				return bresult;
			}
		}

		public bool DeviceAcquired
		{
			get
			{
				bool bresult = false;
				GamePadApi.IsGamePadAcquired(ref bresult);
				return bresult;
			}
		}

		#endregion

		#region constructor, destructor, dispose

		public GamePad(IntPtr hwnd)
		{
			CreateDirectInput();
			CreateGamePad(hwnd);
		}

		~GamePad()
		{
			Dispose(true);
		}

		public void Dispose()
		{
			Dispose(false);
		}
		#endregion

		#region method

		/// <summary>
		/// Any failure, including a bad HResult, is rethrown wrapped under a localized SystemDic
		/// message; a failure in CreateGamePad is thrown unwrapped.
		/// </summary>
		private void CreateDirectInput()
		{
			try
			{
				int iresult = GamePadApi.CreateDirectInput();
				if (iresult == GamePadApi.DirectInputOK)
				{
					_directInputCreated = true;
				}
				else
				{
					throw new Exception(String.Format("HResult Error: {0:D}", iresult));
				}
			}
			catch (Exception e)
			{
				throw new Exception(SystemDic.GetDic("ErrorNotCreateDirectInput"), e);
			}
		}

		private void CreateGamePad(IntPtr hwnd)
		{
			int iresult = GamePadApi.CreateGamePad(hwnd);
			if (iresult == GamePadApi.DirectInputOK)
			{
				return;
			}

			throw new Exception(String.Format("HResult Error: {0:D}", iresult));
		}

		/// <summary>
		/// finalizing is true only when called from the finalizer; _disposed makes every later call
		/// do nothing, and exceptions from the native deletes are logged instead of thrown.
		/// </summary>
		private void Dispose(bool finalizing)
		{
			try
			{
				if (!_disposed)
				{
					_disposed = true;
					if (!finalizing)
					{
						GC.SuppressFinalize(this);
					}
					//ゲームパッド解放
					GamePadApi.DeleteGamePad();
					//DirectInputを破棄
					GamePadApi.DeleteDirectInput();
				}
			}
			catch (Exception e)
			{
				Program.WriteLog(e.ToString());
			}
		}

		/// <summary>
		/// Returns the indices of the nonzero bytes in a 32-byte state buffer, e.g. bytes 2 and 7
		/// set gives [2, 7]; an all-zero buffer gives an empty list.
		/// </summary>
		internal List<int> GetPressed()
		{
			GamePadBuffer buff = new GamePadBuffer();
			buff.Buffer = new byte[32];
			GamePadApi.GetPressedKeys(ref buff, 32);

			List<int> result = new List<int>();
			for (int i = 0; i < buff.Buffer.Length; i++)
			{
				if (buff.Buffer[i] != 0)
				{
					result.Add(i);
				}
			}
			return result;
		}

		#endregion
	}
}
