/*
 * Splits audio into 50-byte blocks and feeds them to AudioDevice channel 1 at a pace set by
 * wall-clock time, one block per 20 ms. A 10 ms timer works out how many blocks should have played
 * since the start time and sends any that have not been sent yet, so a late tick catches up
 * instead of drifting. StopPlay keeps _lastPlayedBlockIndex, and a later StartPlay backdates the
 * start time so playback resumes after that block.
 */
using MelleLin.Data;
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace MelleLin.Misc
{
    /// <summary>
    /// 给Speekint2000的使用而设计的音频播放器类
    /// </summary>
    public class AudioPlayer
    {
        List<byte[]> _audioData = new List<byte[]>();
        long _lastPlayedBlockIndex = -1;
        Timer _timer4Play;
        DateTime _startingPlayTime;

        public AudioPlayer(string fileFullPath)
        {
            using (FileStream fileStream = File.OpenRead(fileFullPath))
            {
                fileStream.Position = 0;
                while (fileStream.Position < fileStream.Length)
                {
                    // When the file length is not a multiple of 50, the unread tail of the final
                    // block stays zero.
                    byte[] pcmAudioBlock = new byte[50];
                    fileStream.Read(pcmAudioBlock, 0, 50);
                    _audioData.Add(pcmAudioBlock);
                }
            }
        }
        public AudioPlayer(byte[] audioData)
        {
            _audioData.Clear();
            int blockLength = 50;
            // Integer division drops a trailing partial block. For example, 120 bytes give two
            // blocks, and the last 20 bytes are skipped.
            for (int i = 0; i < audioData.Length / blockLength; i++)
            {
                byte[] pcmAudioBlock = new byte[blockLength];
                Array.Copy(audioData, i * blockLength, pcmAudioBlock, 0, blockLength);
                _audioData.Add(pcmAudioBlock);
            }
        }
        /// <summary>
        /// 开始播放。
        /// 多次调用该方法不会导致播放过快。
        /// </summary>
        public void StartPlay()
        {
            if (_timer4Play == null)
            {
                AudioDevice.AddPlayChannelForSpeekintAccount(1);
                // 从停下的那一块接着播放
                _startingPlayTime = DateTime.Now.AddMilliseconds(-20 * (_lastPlayedBlockIndex + 1));
                _timer4Play = new Timer(_timer4Play_Elapsed, null, TimeSpan.Zero, TimeSpan.FromMilliseconds(10));
            }
        }
        /// <summary>
        /// 停止播放。
        /// </summary>
        public void StopPlay()
        {
            if (_timer4Play != null)
            {
                _timer4Play.Dispose();
                _timer4Play = null;
            }
        }

        void _timer4Play_Elapsed(object sender)
        {
            // Stops once the index of the final block has been reached.
            if (_lastPlayedBlockIndex >= _audioData.Count - 1)
            {
                StopPlay();
                return;
            }
            if (_startingPlayTime == default(DateTime)) _startingPlayTime = DateTime.Now;
            long elapsedTicks = DateTime.Now.Ticks - _startingPlayTime.Ticks;
            // Example: 65 ms after the start this gives 3, so every unsent block up to index 3
            // goes out on this tick.
            long playedBlocks = elapsedTicks / TimeSpan.TicksPerMillisecond / 20;
            for (long blockIndex = _lastPlayedBlockIndex + 1; blockIndex <= playedBlocks; blockIndex++)
            {
                // Near the end, playedBlocks can exceed the last index. This bound skips those
                // indices, and the next tick stops playback.
                if (blockIndex < _audioData.Count)
                    AudioDevice.PlayAudio(1, _audioData[(int)blockIndex]);
            }
            this._lastPlayedBlockIndex = playedBlocks;
        }
    }
}
