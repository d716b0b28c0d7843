/*
 * Reads values from PLC data buffers under two addressing schemes, both counted from index 0 of
 * the array. The GetS7 methods, GetPlcByteData and GetPlcSingle treat addresses as byte offsets,
 * with the value at dataAddr - startAddr. GetPlcData, the GetPlcBit methods and GetPlcString treat
 * them as 16-bit word addresses, two bytes each, high byte first. MyMath's methods of the same
 * names skip a 9-byte lead-in, and these do not. Failures come back as 0, -1, -1f, false or an
 * empty string, and the GetS7ByteData overloads also show a message box for bad addresses.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNo.Base
{
    class PlcMath
    {
        /// <summary>
        /// Tests one bit of a byte, index 0 being the least significant. For 0x05, indexes 0 and 2
        /// are true, and any index outside 0 to 7 gives false.
        /// </summary>
        public static bool GetS7BoolBit(byte data, int index)
        {
            switch (index)
            {
                case 0: return (data & 0x01) > 0;
                case 1: return (data & 0x02) > 0;
                case 2: return (data & 0x04) > 0;
                case 3: return (data & 0x08) > 0;
                case 4: return (data & 0x10) > 0;
                case 5: return (data & 0x20) > 0;
                case 6: return (data & 0x40) > 0;
                case 7: return (data & 0x80) > 0;
            }
            return false;
        }

        /// <summary>
        /// Reads the byte at offset dataAddr - startAddr and tests one bit of it. A failed read
        /// gives 0, so every bit then reads false.
        /// </summary>
        public static bool GetS7BoolData(byte[] byteData, int dataAddr, int startAddr, int index)
        {
            byte data = GetS7ByteData(byteData, dataAddr, startAddr);

            return GetS7BoolBit(data, index);
        }

        /// <summary>
        /// Returns the byte at offset dataAddr - startAddr: startAddr 100 and dataAddr 103 read
        /// byteData[3].
        /// </summary>
        public static byte GetS7ByteData(byte[] byteData, int dataAddr, int startAddr)
        {
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return 0x00;
                }
                if (startAddr > dataAddr)
                {
                    MessageBox.Show("错误：获取S7字节数据, 要读取的数据小于起始地址");
                    return 0x00;
                }
                // For an offset past the end, the message gives both the offset and the array
                // length before 0 is returned.
                if (byteData.Length < (dataAddr - startAddr))
                {
                    MessageBox.Show("错误：获取S7字节数据, 要读取的偏移地址超出数组长度，偏移=" + (dataAddr - startAddr).ToString() + ", 数组长度="+ byteData.Length.ToString());
                    return 0x00;
                }
                int index1 = (dataAddr - startAddr) ;
                return  byteData[index1] ;
            }
            catch
            {
                // Any other exception is swallowed and answered with 0, without a message.
                return 0x00;
            }
        }

        /// <summary>
        /// dataAddr is an absolute byte index here, with no start address to subtract.
        /// </summary>
        public static byte GetS7ByteData(byte[] byteData, int dataAddr)
        {
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return 0x00;
                }
                if (byteData.Length <= dataAddr)
                {
                    MessageBox.Show("获取S7字节数据，地址超出数组长度！", "警告");
                    return 0x00;
                }
                return byteData[dataAddr];
            }
            catch(Exception e)
            {
                // Unlike the three-argument overload, exceptions here are shown in a message box
                // before 0 is returned.
                MessageBox.Show("Catch错误：获取S7字节数据"+e.Message);
                return 0x00;
            }
        }


        /// <summary>
        /// Reads a 16-bit value, high byte first, at byte offset dataAddr - startAddr. With
        /// startAddr 100 and dataAddr 104, bytes 4 and 5 are combined, so 0x12 and 0x34 give 4660.
        /// </summary>
        public static int GetS7WordData(byte[] byteData, int dataAddr, int startAddr)
        {
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return -1;
                }
                if (startAddr > dataAddr)
                {
                    return -1;
                }
                // Both bytes of the word must lie inside the array, hence the + 2.
                if (byteData.Length < (dataAddr - startAddr) + 2)
                {
                    return -1;
                }
                int index1 = (dataAddr - startAddr);
                int index2 = (dataAddr - startAddr) + 1;

                // Results lie between 0 and 65535, which leaves -1 free to signal failure.
                return byteData[index1] * 256 + byteData[index2];
            }
            catch
            {
                return -1;
            }
        }


        /// <summary>
        /// Builds text from dataNum bytes at byte offset dataAddr - startAddr; GetPlcString instead
        /// counts words. strType works as in MyMath.GetPlcString, but here it comes before
        /// positiveSequence.
        /// </summary>
        public static string GetS7StringData(byte[] byteData, int dataAddr, int startAddr, int dataNum, int strType = 0, bool positiveSequence = true)
        {
            string strRet = "";
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return strRet;
                }
                if (startAddr > dataAddr + dataNum)
                {
                    return strRet;
                }
                if (byteData.Length < (dataAddr - startAddr))
                {
                    return strRet;
                }

                // A run past the array end makes the copy throw, and the catch returns the
                // still-empty string.
                int index = (dataAddr - startAddr);
                byte[] bytebuff = new byte[dataNum ];
                for (int i = 0; i < dataNum; i++)
                {
                    bytebuff[i] = byteData[index + i];
                }
                if (!positiveSequence)
                {
                    // False reverses the byte run end to end.
                    bytebuff = bytebuff.Reverse().ToArray();
                }

                switch (strType)
                {
                    case 2:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += ConvertBase.MyConvert.DtoB(itm);
                        }
                        break;
                    case 10:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += itm.ToString();
                        }
                        break;
                    case 16:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += itm.ToString("X2");
                        }
                        break;
                    default:
                        foreach (byte itm in bytebuff)
                        {
                            // Bytes below 32, such as control characters and zero padding, are
                            // dropped before Trim removes surrounding spaces, so bytes spelling
                            // "AB" followed by two zero bytes give "AB".
                            if (itm >= 32)
                                strRet += Convert.ToChar(itm).ToString();
                        }
                        break;
                }
                return strRet.Trim();
            }
            catch
            {
                return strRet;
            }
        }



        /// <summary>
        /// 获取PLC某个地址数据
        /// </summary>
        /// <param name="byteData">数组</param>
        /// <param name="dataAddr">数据地址</param>
        /// <returns></returns>
        public static int GetPlcData(byte[] byteData, int dataAddr)
        {
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return -1;
                }
                // A read past the end is caught below and also gives -1.
                if (byteData.Length < dataAddr * 2)
                {
                    return -1;
                }

                // Word dataAddr sits at bytes 2 * dataAddr and 2 * dataAddr + 1 with no lead-in to
                // skip, so dataAddr 3 reads bytes 6 and 7.
                int index1 = dataAddr * 2;
                int index2 = dataAddr * 2 + 1;

                return byteData[index1] * 256 + byteData[index2];
            }
            catch
            {
                return -1;
            }
        }



        /// <summary>
        /// 从数组中返回制定的S7字节数据
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="dataAddr"></param>
        /// <param name="startAddr"></param>
        /// <returns></returns>
        public static byte GetPlcByteData(byte[] byteData, int dataAddr, int startAddr)
        {
            // Same byte-offset read as the three-argument GetS7ByteData, but without messages.
            // Every failure, including an out-of-range read caught below, gives 0.
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return 0;
                }
                if (startAddr > dataAddr)
                {
                    return 0;
                }
                if (byteData.Length < (dataAddr - startAddr))
                {
                    return 0;
                }

                int index1 = (dataAddr - startAddr);

                return byteData[index1];
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// 获取PLC某个地址数据
        /// </summary>
        /// <param name="byteData">数组</param>
        /// <param name="dataAddr">数据地址</param>
        /// <param name="startAddr">起始地址</param>
        /// <returns></returns>
        public static int GetPlcData(byte[] byteData, int dataAddr, int startAddr)
        {
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return -1;
                }

                // A dataAddr below startAddr would give a negative offset, so it is refused with
                // -1.
                if (startAddr > dataAddr)
                {
                    return -1;
                }

                if (byteData.Length < (dataAddr - startAddr) * 2)
                {
                    return -1;
                }

                // Word offset from startAddr: startAddr 10 and dataAddr 12 read bytes 4 and 5,
                // high byte first.
                int index1 = (dataAddr - startAddr) * 2;
                int index2 = (dataAddr - startAddr) * 2 + 1;

                return byteData[index1] * 256 + byteData[index2];
            }
            catch
            {
                return -1;
            }
        }



        /// <summary>
        /// 获取PLC某一个bit值，从低地址到高地址， 相当于CPU的LSB 顺序
        /// </summary>
        /// <param name="data">数组</param>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public static bool GetPlcBit(int data, int index)
        {
            // Uses the same LSB-first numbering as MyMath.GetPlcBit: index 0 tests 0x0001 and
            // index 15 tests 0x8000. Other indexes give false.
            switch (index)
            {
                case 0: return (data & 0x0001) > 0;
                case 1: return (data & 0x0002) > 0;
                case 2: return (data & 0x0004) > 0;
                case 3: return (data & 0x0008) > 0;
                case 4: return (data & 0x0010) > 0;
                case 5: return (data & 0x0020) > 0;
                case 6: return (data & 0x0040) > 0;
                case 7: return (data & 0x0080) > 0;

                case 8: return (data & 0x0100) > 0;
                case 9: return (data & 0x0200) > 0;
                case 10: return (data & 0x0400) > 0;
                case 11: return (data & 0x0800) > 0;
                case 12: return (data & 0x1000) > 0;
                case 13: return (data & 0x2000) > 0;
                case 14: return (data & 0x4000) > 0;
                case 15: return (data & 0x8000) > 0;

            }
            return false;
        }


        /// <summary>
        ///  获取PLC某一个bit值，从高到低， 相当于DSP等格式读取
        /// </summary>
        /// <param name="data">数组</param>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public static bool GetPlcBitH2Low(int data, int index)
        {
            // Indexes 0 to 7 name the bits of the first buffer byte, which holds the word's high
            // half, and 8 to 15 those of the second byte. For data 0x8001, indexes 7 and 8 are
            // true.
            switch (index)
            {
                #region 顺序排列

                case 0: return (data & 0x0100) > 0;
                case 1: return (data & 0x0200) > 0;
                case 2: return (data & 0x0400) > 0;
                case 3: return (data & 0x0800) > 0;
                case 4: return (data & 0x1000) > 0;
                case 5: return (data & 0x2000) > 0;
                case 6: return (data & 0x4000) > 0;
                case 7: return (data & 0x8000) > 0;

                case 8: return (data & 0x0001) > 0;
                case 9: return (data & 0x0002) > 0;
                case 10: return (data & 0x0004) > 0;
                case 11: return (data & 0x0008) > 0;
                case 12: return (data & 0x0010) > 0;
                case 13: return (data & 0x0020) > 0;
                case 14: return (data & 0x0040) > 0;
                case 15: return (data & 0x0080) > 0;
                #endregion
            }
            return false;
        }

        public static bool GetPlcBit(byte[] byteData, int dataAddr, int index, int startAddr)
        {
            // A failed read answers -1, which reads as no bit set.
            int data = GetPlcData(byteData, dataAddr, startAddr);
            bool bret = data != -1 && GetPlcBit(data, index);
            return bret;
        }

        /// <summary>
        /// 获取数组中指定地址的bit值
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="dataAddr"></param>
        /// <param name="index"></param>
        /// <param name="startAddr"></param>
        /// <returns></returns>
        public static bool GetPlcBitH2Low(byte[] byteData, int dataAddr, int index, int startAddr)
        {
            int data = GetPlcData(byteData, dataAddr, startAddr);
            // Without the -1 guard, a failed read would report all sixteen bits as set.
            bool bret = data != -1 && GetPlcBitH2Low(data, index);
            return bret;
        }


        /// <summary>
        /// 获取PLC数据中的float值
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="dataAddr"></param>
        /// <param name="startAddr"></param>
        /// <param name="low2High">是否为高字节在低地址字节，小端排序</param>
        /// <returns></returns>
        public static float GetPlcSingle(byte[] byteData, int dataAddr, int startAddr, bool positiveSequence)
        {
            // Unlike MyMath.GetPlcSingle, positiveSequence has no default and must always be
            // passed.
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return -1f;
                }
                if (startAddr > dataAddr)
                {
                    return -1f;
                }
                 if(byteData.Length < (dataAddr - startAddr))
                     {
                    return -1f;
                }

                float fret = -1f;
                //顺序排列
                int index = (dataAddr - startAddr);
                // Four bytes are taken from byte offset dataAddr - startAddr, which is not doubled
                // as it is in the word readers of this class. Reads past the end fall into the
                // catch and give -1f.
                byte[] bytebuff = new byte[4];
                bytebuff[0] = byteData[index];
                bytebuff[1] = byteData[index + 1];
                bytebuff[2] = byteData[index + 2];
                bytebuff[3] = byteData[index + 3];
                // On little-endian hosts, true treats the first byte as least significant. False
                // reverses the four bytes first, so 42 48 00 00 read with false gives 50.0.
                if (positiveSequence)
                {
                    fret = BitConverter.ToSingle(bytebuff, 0);
                }
                else
                {
                    fret = BitConverter.ToSingle(bytebuff.Reverse().ToArray(), 0);
                }
                // Rounded to three decimals through double, so 0.12345 comes back as 0.123.
                fret = Convert.ToSingle(Math.Round(fret, 3));

                return fret;
            }
            catch
            {
                return -1f;
            }
        }

        /// <summary>
        /// 获取数组中的字符串值
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="dataAddr"></param>
        /// <param name="startAddr"></param>
        /// <param name="low2High">是否为高字节在低地址字节，小端排序</param>
        /// <returns></returns>
        public static string GetPlcString(byte[] byteData, int dataAddr, int startAddr, int dataNum, int strType = 0, bool positiveSequence = true)
        {
            // Word-addressed like GetPlcData: dataNum words, that is dataNum * 2 bytes, are taken
            // from byte 2 * (dataAddr - startAddr). With startAddr 0, dataAddr 2 and dataNum 2,
            // bytes 4 to 7 are used.
            string strRet = "";
            try
            {
                //参数检测
                if (byteData == null)
                {
                    return strRet;
                }
                if (startAddr > dataAddr + dataNum)
                {
                    return strRet;
                }
                if (byteData.Length < (dataAddr - startAddr) * 2)
                {
                    return strRet;
                }

                int index = ((dataAddr - startAddr) * 2);
                byte[] bytebuff = new byte[dataNum * 2];
                for (int i = 0; i < dataNum * 2; i++)
                {
                    bytebuff[i] = byteData[index + i];
                }
                // Reversal covers the whole run, so both the order of the words and the bytes
                // inside each word flip.
                if (!positiveSequence)
                {
                    bytebuff = bytebuff.Reverse().ToArray();
                }

                // The 2, 10 and 16 forms write each byte's digits back to back. Form 16 gives two
                // digits per byte, so bytes 0x01 and 0xAB give "01AB".
                switch (strType)
                {
                    case 2:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += ConvertBase.MyConvert.DtoB(itm);
                        }
                        break;
                    case 10:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += itm.ToString();
                        }
                        break;
                    case 16:
                        foreach (byte itm in bytebuff)
                        {
                            strRet += itm.ToString("X2");
                        }
                        break;
                    default:
                        foreach (byte itm in bytebuff)
                        {
                            // Bytes below 32 are skipped, so zero padding and control characters
                            // never reach the text.
                            if (itm >= 32)
                                strRet += Convert.ToChar(itm).ToString();
                        }
                        break;
                }
                return strRet.Trim();
            }
            catch
            {
                // A read past the array end lands here and gives the empty string.
                return strRet;
            }
        }
    }
}
