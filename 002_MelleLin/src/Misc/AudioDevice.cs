/*
 * Wraps a native audio library behind static methods. Captured bytes arrive through a callback,
 * are buffered, and are handed out through AudioEvent in chunks. Playback splits incoming bytes
 * into 50-byte pieces and sends them to the channel mapped to an account. VoiceTalker holds the
 * account-to-channel mapping that PlayAudio looks up, so an account must get a channel through
 * AddPlayChannelForSpeekintAccount before its data is played. Close stops both paths and marks the
 * class closed.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace MelleLin.Misc
{
	/// <summary>音频设备相关API帮助类，底层使用非开源DLL
	/// </summary>
	public static class AudioDevice
	{
		#region PlayChannel

		//------播放通道

		/// <summary>在准备播放音频数据的Media对象上，会设置一个播放通道
		/// </summary>
		public static Dictionary<long, int> VoiceTalker = new Dictionary<long, int>();

		/// <summary>呃，这只是个不想再修改代码上限参数
		/// </summary>
		public static int AudioDataCountPerEvent = 6;

		/// <summary>添加播放通道
		/// </summary>
		public static bool AddPlayChannelForSpeekintAccount(long accountID)
		{
			// Channel indexes run from 0 to 5; this limit is separate from AudioDataCountPerEvent
			// even though both are 6.
			int maxPlayChannels = 6;

			if (!VoiceTalker.ContainsKey(accountID))
			{
				if (VoiceTalker.Count >= maxPlayChannels)//由于采用递增分配播放通道的方法，仅当数量满了才进行查找可用项
				{
					//播放通道已满
					return false;
				}

				// Picks the lowest free index: with 0, 1 and 3 in use, the account gets 2. An
				// account that already has a channel makes the method return false.
				List<int> usingChannels = new List<int>(VoiceTalker.Values);

				for (int i = 0; i < maxPlayChannels; i++)
				{
					if (!usingChannels.Contains(i))
					{
						VoiceTalker.Add(accountID, i);

						Console.WriteLine("添加了一个新的Audio播放通道    帐号：" + accountID + "   通道ID：" + i);

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>移除一个Audio播放对象及其通道
		/// </summary>
		public static bool RemovePlayChannelForSpeekintAccount(long accountID)
		{
			if (VoiceTalker.ContainsKey(accountID))
			{
				// The removed index becomes free again, so a later add can hand it to another
				// account.
				VoiceTalker.Remove(accountID);//不需要复用掉播放通道的ID

				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region 获取音频数据

		public static event AudioEventHandler AudioEvent;//获取音频数据的事件处理，可以基于此event自己写一个获取音频数据的方法

		[DllImport("audioDLL.dll")] private static extern int SAC0(AudioCaptureFromDllEventHandler audioEvtHandler, int arg1, int arg2, int arg3);
		[DllImport("audioDLL.dll")] private static extern int SAC1(AudioCaptureFromDllEventHandler audioEvtHandler, int arg1, int arg2, int arg3);
		[DllImport("audioDLL.dll")] private static extern int SAC2(int bOpenCloseFlag, int arg1, int arg2, int arg3);
		[DllImport("audioDLL.dll")] private static extern int SAC3(int nChan, IntPtr szSound, int nSoundLen, int arg3);

		private static List<byte> _capturedAudioData;//通过Audio事件不断获得的数据,最后经过字符串转换
		private static AudioCaptureFromDllEventHandler _audioCaptureEvent;

		/// <summary>
		/// 开始采集：当采集到足够长的音频时，会触发AudioEvent事件；当采集长度不足时，会进行累计，直到达到指定长度才会触发事件
		/// </summary>
		public static void InitCapture()
		{
			if (_capturedAudioData == null)
			{
				_capturedAudioData = new List<byte>();

				_audioCaptureEvent = OnAudioEventFromDll;//用一个变量保存，DLL不会自动声明成一个全局变量，所以后面可能会被回收掉

				SAC0(_audioCaptureEvent, -8000, -800, 80);
			}
		}
		private delegate void AudioCaptureFromDllEventHandler(IntPtr audioData, IntPtr audioDataLen);
		private static void OnAudioEventFromDll(IntPtr audioData, IntPtr audioDataLen)
		{
			int[] ptrAry = new int[1];
			// The length arrives as a pointer to a native int, so it is read out first and then
			// that many bytes are copied.
			System.Runtime.InteropServices.Marshal.Copy(audioDataLen, ptrAry, 0, 1);
			int ptrAryLen = ptrAry[0];

			//不能直接复制到List中，因为List内存块不是连续的
			byte[] buffer = new byte[ptrAryLen];
			Marshal.Copy(audioData, buffer, 0, ptrAryLen);

			_capturedAudioData.AddRange(buffer);

			// The threshold is 50 × 6 = 300 bytes; with 160-byte callbacks, the second one brings
			// the buffer to 320 and all 320 bytes go out in one event.
			if (_capturedAudioData.Count >= (50 * AudioDataCountPerEvent))//当累计长度超过阀值之后才触发事件和新的数据累积
			{
				if (AudioEvent != null) AudioEvent(_capturedAudioData.ToArray());//因为可能会同时采集语音和视频，为了分开处理，需要把这条语音数据发送出去

				_capturedAudioData.Clear();//清空已经转给事件的数据
			}
		}

		#endregion

		#region 播放音频数据

		private static bool _closeCalled = false;

		/// <summary>
		/// 播放本地耳机或者扬声器的音频数据
		/// </summary>
		public static void PlayAudio(long accountID, byte[] audioData)
		{
			if (_closeCalled) return;

			SAC2(1, -8000, -800, 80);//注册语音播放通道

			// Integer division drops any trailing remainder: 130 bytes give two 50-byte pieces and
			// the last 30 bytes are not played. An account with no entry in VoiceTalker plays
			// nothing.
			for (int i = 0; i < audioData.Length / 50; i++)
			{
				int channelID = -1;

				if (VoiceTalker.TryGetValue(accountID, out channelID))
				{
					IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(50);
					System.Runtime.InteropServices.Marshal.Copy(audioData, 50 * i, buffer, 50);

					SAC3(channelID, buffer, 50, -8000);

					System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
				}
			}
		}

		#endregion

		/// <summary>关闭通道
		/// </summary>
		public static void Close()
		{
			_closeCalled = true;

			SAC1(null, -8000, -800, 80);
			SAC2(0, -8000, 800, 80);//注销SAC2方法注册的通道

			// Setting the buffer to null lets InitCapture run its setup again, but _closeCalled is
			// not reset here, so PlayAudio stays a no-op afterwards.
			_capturedAudioData = null;
		}
	}
}
