/*
 * Collects audio chunks raised by AudioDevice.AudioEvent between StartRecord and StopRecord.
 * Chunks are kept in arrival order and never cleared, so a second recording is appended to the
 * first. AudioStream and SaveToFile both emit the chunks back to back with nothing added.
 */
using System.IO;
using System.Collections.Generic;

namespace MelleLin.Misc
{
    public class AudioRecorder
    {
        List<byte[]> _audioData = new List<byte[]>();

        public byte[] AudioStream
        {
            get
            {
                List<byte> data = new List<byte>();

                foreach (byte[] buffer in _audioData)
                    data.AddRange(buffer);

                return data.ToArray();
            }
        }
        
        /// <summary>
        /// 开始录音
        /// </summary>
        public void StartRecord()
        {
            AudioDevice.InitCapture();
            // Removing before adding leaves exactly one subscription of this handler, so repeated
            // StartRecord calls do not store each chunk twice.
            AudioDevice.AudioEvent -= AudioDevice_AudioEvent;
            AudioDevice.AudioEvent += AudioDevice_AudioEvent;
        }
        /// <summary>
        /// 停止录音
        /// </summary>
        public void StopRecord()
        {
            AudioDevice.AudioEvent -= AudioDevice_AudioEvent;
        }
        /// <summary>
        /// 将录音保存为文件
        /// </summary>
        public void SaveToFile(string fileFullPath)
        {
            // File.Create overwrites an existing file at that path.
            FileStream fs = File.Create(fileFullPath);

            foreach (byte[] buffer in _audioData)
            {
                fs.Write(buffer, 0, buffer.Length);
            }

            fs.Close();
        }

        void AudioDevice_AudioEvent(byte[] audioData)
        {
            // Stores the array reference as delivered by the event.
            _audioData.Add(audioData);
        }
    }
}
