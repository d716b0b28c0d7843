/*
 * Numeric helpers for an array's extremes and for reading and writing values in PLC reply buffers.
 * The readers treat the buffer as 16-bit registers, two bytes each, high byte first, with register
 * data starting at byte index 9. An address becomes a byte index as 9 plus twice its distance from
 * startAddr, or from zero in the two-argument GetPlcData. The bit readers go through GetPlcData,
 * and the float and string readers use the same indexing. Reader failures come back as -1, -1f,
 * false or an empty string. The GetushortsFromValue and GetshortsFromValue overloads go the other
 * way and pack bytes into 16-bit words in host byte order.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNo.Base
{
    class MyMath
    {

        /// <summary>
        /// 获取数组的最大值
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public static double GetMax(double[] datas)
        {
            // -9999 is the starting value, so an empty array returns -9999. A null array throws
            // inside the try, the message box shows, and -9999 is returned.
            double max = -9999;
            try
            {
                // A one-element array returns its element directly, without comparing it to the
                // starting value.
                if (datas.Length == 1) return datas[0];
                for (int i = 0; i < datas.Length; i++)
                {
                    max = Math.Max(datas[i], max);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);

            }
            return max;
        }


        /// <summary>
        /// 获取数组的最小值
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public static double GetMin(double[] datas)
        {
            // +9999 is the starting value, so an empty array returns 9999. A null array shows the
            // exception message and also returns 9999.
            double min = 9999;
            try
            {
                // As in GetMax, a single element is returned as is, without comparing it to the
                // starting value.
                if (datas.Length == 1) return datas[0];
                for (int i = 0; i < datas.Length; i++)
                {
                    min = Math.Min(datas[i], min);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);

            }
            return min;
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
                    // -1 is the failure value for every caller, the bit readers included.
                    return -1;
                }
                if (byteData.Length < 10 + dataAddr * 2)
                {
                    return -1;
                }

                // Register dataAddr takes the bytes at 9 + 2 * dataAddr and 10 + 2 * dataAddr. For
                // dataAddr 2 those are bytes 13 and 14, and 0x01, 0x2C there give 300.
                int index1 = dataAddr * 2 + 9;
                int index2 = dataAddr * 2 + 10;

                // The result lies between 0 and 65535, so -1 never matches a real register value.
                // Any read outside the array is caught below and also answers -1.
                return byteData[index1] * 256 + byteData[index2];
            }
            catch
            {
                return -1;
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

                if (byteData.Length < 9 + (dataAddr - startAddr) * 2)
                {
                    return -1;
                }

                // Addresses count from startAddr. With startAddr 100 and dataAddr 105 the offset
                // is 5, so bytes 19 and 20 are read, high byte first.
                int index1 = ((dataAddr - startAddr) * 2) + 9;
                int index2 = ((dataAddr - startAddr) * 2) + 10;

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
            // Index 0 tests the least significant bit of the word. Because the word is built high
            // byte first, indexes 0 to 7 land in the later byte of the pair and 8 to 15 in the
            // earlier one. Any index outside 0 to 15 gives false.
            switch (index)
            {
                // For data 0x0005, indexes 0 and 2 are true and all others false.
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
            // Indexes 0 to 7 test bits 8 to 15, and 8 to 15 test bits 0 to 7, so counting starts
            // at bit 0 of the earlier buffer byte. For data 0x0100, index 0 is true and index 8
            // false. Indexes outside 0 to 15 give false.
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
        /// <summary>
        /// 获取数组中指定地址的bit值
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="dataAddr"></param>
        /// <param name="index"></param>
        /// <param name="startAddr"></param>
        /// <returns></returns>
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
            // The -1 check matters because -1 has all sixteen low bits set and would otherwise
            // report every bit as true.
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
        public static float GetPlcSingle(byte[] byteData, int dataAddr, int startAddr, bool positiveSequence = true)
        {
            // Addressing matches GetPlcData with startAddr, but four bytes, two registers, are
            // read as one float.
            try
            {
                //参数检测
                if (byteData == null)
                {
                    // Every failure, including a read past the buffer end caught below, returns
                    // -1f.
                    return -1f;
                }
                if (startAddr > dataAddr)
                {
                    return -1f;
                }
                if (byteData.Length < 9 + (dataAddr - startAddr) * 2)
                {
                    return -1f;
                }

                float fret = -1f;
                //顺序排列
                int index = ((dataAddr - startAddr) * 2) + 9;
                // The four bytes are copied starting at the first byte of register dataAddr; reads
                // past the end fall into the catch.
                byte[] bytebuff = new byte[4];
                bytebuff[0] = byteData[index];
                bytebuff[1] = byteData[index + 1];
                bytebuff[2] = byteData[index + 2];
                bytebuff[3] = byteData[index + 3];
                // BitConverter uses host byte order. On a little-endian machine, true takes the
                // first byte as least significant, so 00 00 80 3F gives 1.0. False reverses the
                // four bytes first, so 3F 80 00 00 also gives 1.0.
                if (positiveSequence)
                {
                    fret = BitConverter.ToSingle(bytebuff, 0);
                }
                else
                {
                    fret = BitConverter.ToSingle(bytebuff.Reverse().ToArray(), 0);
                }
                // The value is rounded to three decimals through double, so 1.23456 comes back as
                // 1.235.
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
        public static string GetPlcString(byte[] byteData, int dataAddr, int startAddr, int dataNum, bool positiveSequence = true, int strType = 0)
        {
            // strRet stays empty until the copy succeeds, so each early return and the catch give
            // "". Here strType comes after positiveSequence, the reverse of PlcMath.GetPlcString.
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
                if (byteData.Length < 9 + (dataAddr - startAddr) * 2)
                {
                    return strRet;
                }

                int index = ((dataAddr - startAddr) * 2) + 9;
                // dataNum counts registers, so dataNum * 2 bytes are copied. With dataAddr equal
                // to startAddr and dataNum 3, bytes 9 to 14 are taken, and a run past the array
                // end throws into the catch.
                byte[] bytebuff = new byte[dataNum * 2];
                for (int i = 0; i < dataNum * 2; i++)
                {
                    bytebuff[i] = byteData[index + i];
                }
                // False reverses the whole byte run end to end, not each register's pair, so bytes
                // spelling "ABCD" come out as "DCBA".
                if (!positiveSequence)
                {
                    bytebuff = bytebuff.Reverse().ToArray();
                }

                // strType picks the output. 2 writes each byte in binary through DtoB with no
                // leading zeros, 10 its decimal value, 16 two upper-case hex digits, and any other
                // value writes the byte as a character. Digits run together without separators:
                // bytes 5 and 10 under type 2 give "101" + "1010".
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
                            // Every byte is kept here, control characters and zero bytes included;
                            // PlcMath.GetPlcString drops bytes below 32.
                            strRet += Convert.ToChar(itm).ToString();
                        }
                        break;
                }
                // Trim removes surrounding whitespace such as space padding from the assembled
                // text.
                return strRet.Trim();
            }
            catch
            {
                return strRet;
            }
        }


        /// <summary>
        /// 字节数组转换为PLC数据格式（16进制）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ushort[] GetushortsFromValue(byte[] value)
        {
            ushort[] buffer;
            // ret refers to the caller's array, which is only read. A null value throws
            // NullReferenceException on the Length access, and an empty array gives an empty
            // result.
            byte[] ret = value;

            int length = ret.Length / 2;
            //若转换后的字节数为偶数个  
            if (ret.Length % 2 == 0)
            {
                buffer = new ushort[length];
                // Bytes are paired in order and each pair is read by BitConverter in host order,
                // so on a little-endian machine {0x41, 0x42} becomes 0x4241.
                for (int i = 0; i < ret.Length; i += 2)
                    buffer[i / 2] = BitConverter.ToUInt16(ret, i);
            }
            else//若转换后的字节数为奇数个  
            {
                // An odd count adds one extra word.
                buffer = new ushort[ret.Length / 2 + 1];
                for (int i = 0; i < ret.Length - 1; i += 2)
                    buffer[i / 2] = BitConverter.ToUInt16(ret, i);
                // The last byte sits alone in the low half of that final word: {0x41, 0x42, 0x43}
                // gives {0x4241, 0x0043} on little-endian hosts.
                buffer[ret.Length / 2] = ret[ret.Length - 1];
            }
            return buffer;
        }


        /// <summary>
        /// 字符串转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ushort[] GetushortsFromValue(string value)
        {
            // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET
            // Core, so non-ASCII text can produce different bytes and word counts on the two
            // runtimes. "AB" gives {0x4241} on a little-endian host.
            byte[] ret = System.Text.Encoding.Default.GetBytes(value);//使用了默认编码方式Default
            ushort[] buffer = GetushortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 浮点转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ushort[] GetushortsFromValue(float value)
        {
            // A float is four bytes, so the result is always two words, low half first on
            // little-endian hosts.
            byte[] ret = BitConverter.GetBytes(value);
            ushort[] buffer = GetushortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 双精度浮点转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ushort[] GetushortsFromValue(double value)
        {
            // A double is eight bytes, so the result is always four words.
            byte[] ret = BitConverter.GetBytes(value);
            ushort[] buffer = GetushortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 字节数组转换为PLC数据格式（16进制）
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static short[] GetshortsFromValue(byte[] value)
        {
            // Packs bytes the same way as GetushortsFromValue but into signed shorts, so the pair
            // 0xFF, 0xFF becomes -1 rather than 65535.
            short[] buffer;
            byte[] ret = value;

            int length = ret.Length / 2;
            //若转换后的字节数为偶数个  
            if (ret.Length % 2 == 0)
            {
                buffer = new short[length];
                for (int i = 0; i < ret.Length; i += 2)
                    buffer[i / 2] = BitConverter.ToInt16(ret, i);
            }
            else//若转换后的字节数为奇数个  
            {
                buffer = new short[ret.Length / 2 + 1];
                for (int i = 0; i < ret.Length - 1; i += 2)
                    buffer[i / 2] = BitConverter.ToInt16(ret, i);
                // A lone last byte is stored as its value 0 to 255 and is never negative.
                buffer[ret.Length / 2] = ret[ret.Length - 1];
            }
            return buffer;
        }


        /// <summary>
        /// 字符串转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static short[] GetshortsFromValue(string value)
        {
            // Uses the same runtime-dependent Encoding.Default bytes as the ushort string
            // overload, reinterpreted as signed values.
            byte[] ret = System.Text.Encoding.Default.GetBytes(value);//使用了默认编码方式Default
            short[] buffer = GetshortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 整数转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static short[] GetshortsFromValue(int value)
        {
            // An int gives two shorts, low half first on little-endian hosts: 70000 = 0x00011170
            // gives {4464, 1}.
            byte[] ret = BitConverter.GetBytes(value);
            short[] buffer = GetshortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 浮点转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static short[] GetshortsFromValue(float value)
        {
            // The four float bytes become two shorts, so halves with the top bit set read as
            // negative.
            byte[] ret = BitConverter.GetBytes(value);
            short[] buffer = GetshortsFromValue(ret);
            return buffer;
        }

        /// <summary>
        /// 双精度浮点转换为PLC数据格式（16进制）， 奇偶数据匹配，1位转换为1字节
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static short[] GetshortsFromValue(double value)
        {
            // The eight double bytes become four shorts.
            byte[] ret = BitConverter.GetBytes(value);
            short[] buffer = GetshortsFromValue(ret);
            return buffer;
        }

    }
}
