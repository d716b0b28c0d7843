/*
 * Static conversion helpers for a WinForms program. They turn images into PNG bytes and back, hex
 * and decimal digit strings into byte arrays, and grid and list controls into DataTable, DataSet
 * and string arrays. The nested Tool class parses hex by hand, one character at a time, and
 * several of its parsers feed into HexStringToByte, which checks the whole string before
 * converting. The nested MyConvert class builds binary, octal and hex digit strings by repeated
 * division, and MyMath and PlcMath call its DtoB to print bytes in binary. No state is kept
 * between calls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LorsaNo.Base;
using System.IO;
using System.Linq;

namespace LorsaNo.Base
{
    class ConvertBase
    {
        #region 数据格式转换
        // image to byteArray
        public static byte[] ImageToByteArray(Image imageIn)
        {
            // The image is always encoded as PNG whatever its source format, so JPEG or BMP input
            // comes back as PNG bytes.
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }
        //byteArray to image
        public static Image ByteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not disposed here. GDI+ needs the stream an Image was loaded from to
            // stay open for the image's lifetime, so closing it would break later drawing or
            // saving of the returned image.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            // Image.FromStream throws ArgumentException when the bytes are not a recognised image
            // format.
            Image img = System.Drawing.Image.FromStream(ms);
            return img;
        }

        // HexString
        public static byte[] HexStringToBytes(string str)
        {
            // Spaces are removed first, so "0A 1B" and "0A1B" both give {0x0A, 0x1B}. A non-hex
            // pair makes Convert.ToByte throw FormatException. An odd last digit is left out.
            str = str.Replace(" ", "");
            byte[] bytes = new byte[str.Length / 2];
            // The i + 1 < Length bound keeps each pair inside the string and matches the array
            // size of Length / 2, so "ABC" yields the single byte 0xAB.
            for (int i = 0; i + 1 < str.Length; i += 2)
                bytes[i / 2] = System.Convert.ToByte(str.Substring(i, 2), 16);
            return bytes; //返回字节数组    
        }
        // Decimal String
        public static byte[] DecimalStringToBytes(string str)
        {
            // Each character becomes one byte holding its digit value, not its character code, so
            // "1 23" gives {1, 2, 3}. Any non-digit character makes Convert.ToByte throw
            // FormatException.
            str = str.Replace(" ", "");
            byte[] bytes = new byte[str.Length];
            for (int i = 0; i < str.Length; i++)
                bytes[i] = System.Convert.ToByte(str.Substring(i, 1), 10);
            return bytes; //返回字节数组    
        }
        #endregion

        #region 数据对象转换 DataTable, DataSet, String[]
        /// <summary>
        /// Copies a grid's columns and cell values into a new DataTable, naming each column after
        /// its header text. Two columns with the same header text make Columns.Add throw
        /// DuplicateNameException.
        /// </summary>
        public static DataTable GetDataTableFromDataGridView(DataGridView dv)
        {
            DataTable dt = new DataTable();
            DataColumn dc;
            for (int i = 0; i < dv.Columns.Count; i++)
            {
                dc = new DataColumn();
                dc.ColumnName = dv.Columns[i].HeaderText.ToString();
                dt.Columns.Add(dc);
            }
            // The loop stops one short of Rows.Count, so the grid's last row is never copied. When
            // the grid allows adding rows, that last row is its empty new-row entry.
            for (int i = 0; i < dv.Rows.Count - 1; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < dv.Columns.Count; j++)
                {
                    dr[j] = dv.Rows[i].Cells[j].Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        //DataGDV转换为DataSet对象的方法 
        public static DataSet GetDataSetFromDataGridView(System.Windows.Forms.DataGridView ucgrd)
        {
            // Unlike GetDataTableFromDataGridView, every grid row is copied, the last one
            // included. Each cell is stored as its ToString() text, and null cells are stored as
            // empty strings.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            for (int i = 0; i < ucgrd.Columns.Count; i++)
            {

                // Column names come from HeaderCell.Value, so a header cell with no value throws
                // NullReferenceException here, and duplicate names throw DuplicateNameException.
                dt.Columns.Add(ucgrd.Columns[i].HeaderCell.Value.ToString());
            }

            for (int j = 0; j < ucgrd.Rows.Count; j++)
            {
                DataRow dr = dt.NewRow();
                for (int k = 0; k < ucgrd.Columns.Count; k++)
                {
                    if (ucgrd.Rows[j].Cells[k].Value != null)
                    {
                        dr[k] = ucgrd.Rows[j].Cells[k].Value.ToString();
                    }
                    else
                    {
                        dr[k] = "";
                    }
                }
                dt.Rows.Add(dr);
            }

            // The returned DataSet wraps just this one table, so callers reach it as Tables[0].
            ds.Tables.Add(dt);
            return ds;
        }

        // ListBox转换为字符窜数组
        public static string[] GetStringsFromListBox(ListBox mListBox)
        {
            // Each item is turned into text with ToString() in item order, so an empty list gives
            // an empty array.
            string[] strings = new string[mListBox.Items.Count];
            for (int i = 0; i < mListBox.Items.Count; i++)
            {
                strings[i] = mListBox.Items[i].ToString();
            }
            return strings;
        }

        // combobox转换为字符窜数组
        public static string[] GetStringsFromListBox(ComboBox mComboBox)
        {
            // Does the same as the ListBox overload under the same name; overload resolution picks
            // this one when a ComboBox is passed.
            string[] strings = new string[mComboBox.Items.Count];
            for (int i = 0; i < mComboBox.Items.Count; i++)
            {
                strings[i] = mComboBox.Items[i].ToString();
            }
            return strings;
        }
        // 将字符窜数组装换成ListView的Item
        public static void AddStringsToListView(ListView mListView, string[] strings)
        {
            // Existing items are cleared first, so the list view ends up holding exactly the given
            // strings, in order, as item texts.
            mListView.Items.Clear();
            for (int i = 0; i < strings.Length; i++)
            {
                mListView.Items.Add(strings[i]);
            }
        }
        #endregion

        #region 数据类型转换
        /// <summary>
        /// 常用类型转换工具
        /// </summary>
        public class Tool
        {
            /// <summary>
            /// hex字符串转换为ushort
            /// </summary>
            /// <param name="str"></param>
            /// <returns></returns>
            public static UInt16 HexString2Ushort(string s)
            {
                // Digits are folded in most significant first, so "1A" gives 1 * 16 + 10 = 26.
                UInt16 v = 0;
                for (int i = 0; i < s.Length; i++)
                {
                    // Spaces are skipped, so "12 34" and "1234" both give 0x1234.
                    if (s[i] == ' ')
                        continue;
                    // The cast keeps only the low 16 bits, so a fifth digit pushes the first one
                    // out: "12345" gives 0x2345. A non-hex character adds a 0 digit through
                    // HexStringToHex instead of failing.
                    v = (UInt16)(v * 16 + HexStringToHex(s, i));
                }
                return v;
            }
            /// <summary>
            /// mac地址转换成字符串
            /// </summary>
            /// <param name="mac"></param>
            /// <returns></returns>
            public static string MacToString(byte[] mac)
            {
                // Reads exactly the first six bytes, so a shorter array throws
                // IndexOutOfRangeException. {0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0xFF} gives
                // "00:1A:2B:3C:4D:FF", with colons only between bytes.
                string str = "";
                for (int i = 0; i < 6; i++)
                {
                    str += ByteToHexString(mac[i]);
                    if (i < 5)
                        str += ":";
                }
                return str;
            }
            /// <summary>
            /// 将字符串转换成mac地址
            /// </summary>
            /// <param name="str"></param>
            /// <returns></returns>
            public static byte[] StringToMac(string str)
            {
                // Spaces and colons are dropped, so "00:1A:2B:3C:4D:FF" and "00 1A 2B 3C 4D FF"
                // both reduce to the same twelve hex digits.
                string strMac = "";
                for(int i=0; i<str.Length; i++)
                {
                    if (str[i]!=' '&&str[i]!=':') strMac+= str[i];
                }
                // Returns null when what is left contains any non-hex character or has fewer than
                // twelve digits. Digits after the twelfth are ignored.
                return HexStringToByte(strMac,0,6);
             
            }

            /// <summary>
            /// 判断一个字符串是否合法的hex字符串，空格除外
            /// </summary>
            /// <param name="str"></param>
            /// <returns></returns>
            public static bool ValidHexString(string str)
            {
                // Every character must be a hex digit. A space or colon makes the result false,
                // and an empty string passes as true, so callers that allow separators strip them
                // first, as HexStringToByte(str, pos) does through GetStringWithoutSpace.
                for (int i = 0; i < str.Length; i++)
                {
                    if ((str[i] >= '0' && str[i] <= '9') ||
                        (str[i] >= 'a' && str[i] <= 'f') ||
                        (str[i] >= 'A' && str[i] <= 'F'))
                        continue;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// 获取字符串从指定位置开始的除空格外的字符串
            /// </summary>
            /// <param name="str"></param>
            /// <param name="pos"></param>
            /// <returns></returns>
            static string GetStringWithoutSpace(string str, int pos)
            {
                // Characters before pos are dropped, and spaces and colons after it are removed,
                // so ("xx0A:1B", 2) gives "0A1B". A pos at or past the end gives an empty string.
                string s = "";
                for (int i = pos; i < str.Length; i++)
                {
                    if (str[i] != ' '&&str[i]!=':')
                        s += str[i];
                }
                return s;
            }


            /// <summary>
            ///  获取Hex字符串单个字符
            /// </summary>
            /// <param name="str"></param>
            /// <param name="pos"></param>
            /// <returns></returns>
            static byte HexStringToHex(string str, int pos)
            {
                // Any character that is not a hex digit leaves val at 0. HexString2Ushort and
                // HexStringToSingleByte call this without validating first, so stray characters
                // count as zero digits there.
                byte val = 0;
                if (str[pos] >= '0' && str[pos] <= '9')
                {
                    val = (byte)(str[pos] - '0');
                }
                else if (str[pos] >= 'a' && str[pos] <= 'f')
                {
                    // 'c' - 'a' + 10 = 12, and the upper-case branch gives the same value, so case
                    // does not matter.
                    val = (byte)(str[pos] - 'a' + 10);
                }
                else if (str[pos] >= 'A' && str[pos] <= 'F')
                {
                    val = (byte)(str[pos] - 'A' + 10);
                }
                return val;
            }

            /// <summary>
            /// 将一个Hex字符串转换为byte数组
            /// </summary>
            /// <param name="str"></param>
            /// <param name="pos"></param>
            /// <param name="cnt">转换个数</param>
            /// <returns></returns>
            public static byte[] HexStringToByte(string str, int pos, int cnt)
            {
                //校验是否hex字符串
                if (!ValidHexString(str))
                    return null;

                //获取字符串位置到字符串结束的缓存大小（每个字符2个hex长度）
                if ((str.Length - pos) >> 1 < cnt)
                    return null;

                // The validation above covers the whole string, characters before pos included.
                // Byte i is built from the digit pair at pos + 2i, high nibble first: "0A1B2C"
                // with pos 2 and cnt 2 gives {0x1B, 0x2C}.
                byte[] buffer = new byte[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    buffer[i] = (byte)(HexStringToHex(str, 2 * i + pos) * 16 + HexStringToHex(str, 2 * i + pos + 1));
                }
                return buffer;
            }

            /// <summary>
            /// Turns len bytes from offset into text by using each byte directly as a character
            /// code from 0 to 255, with no encoding step. So 0x41 0x42 gives "AB", and bytes above
            /// 0x7F map to the Latin-1 characters with the same numbers. Reading past the array end
            /// throws IndexOutOfRangeException.
            /// </summary>
            public static string Bytes2String(byte[] data, int offset, int len)
            {
                string s = "";
                for (int i = offset; i < len + offset; i++)
                {
                    s += ((char)data[i]).ToString();
                }
                return s;
            }

            /// <summary>
            /// hex字符串转换为字节数组
            /// </summary>
            /// <param name="str"></param>
            /// <param name="pos">起始位置，可以跳过某个数据，默认为0</param>
            /// <returns></returns>
            public static byte[] HexStringToByte(string str, int pos)
            {
                // Spaces and colons are stripped from pos on, then every full digit pair is
                // converted: "0A:1B:2" gives {0x0A, 0x1B}, and the lone trailing digit is dropped
                // by the Length >> 1 count. Any other non-hex character makes the result null.
                string strWithoutSpace = GetStringWithoutSpace(str, pos);
                return HexStringToByte(strWithoutSpace, 0, strWithoutSpace.Length >> 1);
            }

            /// <summary>
            /// 16进制转换成单个字节，只返回首部的字符
            /// </summary>
            /// <param name="str"></param>
            /// <param name="pos"></param>
            /// <returns></returns>
            public static byte HexStringToSingleByte(string str, int pos)
            {
                byte val = 0;
                int pow = 2;
                // Only the first two digits left after stripping spaces and colons are read. "1B2"
                // gives 0x1B, a single "A" gives 0x0A, and an empty or all-space string gives 0.
                string strWithoutSpace = GetStringWithoutSpace(str, pos);
                if (strWithoutSpace.Length == 0)
                    return 0;
                if (strWithoutSpace.Length < 2)
                {
                    pow = strWithoutSpace.Length;
                }
                else
                {
                    pow = 2;
                }
                // No validation is done here, so a non-hex character among the digits read counts
                // as 0.
                for (int i = 0; i < pow; i++)
                {
                    val = (byte)(val * 16 + HexStringToHex(strWithoutSpace, i));
                }
                return val;
            }

            /// <summary>
            /// hex字符串转换为整型，使用大端序算法
            /// </summary>
            /// <param name="s"></param>
            /// <param name="pos">起始位置，可以跳过某个数据，默认为0</param>
            /// <returns></returns>
            public static int HexStringToInt(string s, int pos)
            {
                string str = "";
                // At most eight characters from pos are taken and then left-padded with zeros to
                // eight, so "1A2B" becomes "00001A2B".
                int length = s.Length - pos > 8 ? 8 : s.Length - pos;
                for (int i = pos; i < pos + length; i++)
                {
                    str += s[i];
                }
                for (int i = length; i < 8; i++)
                {
                    str = "0" + str;
                }
                // A space or any non-hex character among those eight makes the result 0, the same
                // as a genuine zero value.
                if (!ValidHexString(str))
                    return 0;

                int sum = 0;
                byte[] buffer = HexStringToByte(str, 0, 4);
                for (int i = 0; i < 4; i++)
                {
                    // The four bytes are combined most significant first: "00001A2B" gives 0x1A2B
                    // = 6699. The int wraps in the default unchecked context, so "FFFFFFFF" gives
                    // -1.
                    sum = (sum << 8) + buffer[i];
                }
                return sum;
            }

            /// <summary>
            /// 一个字节转换为hex字符串
            /// </summary>
            /// <param name="data"></param>
            /// <returns></returns>
            public static string ByteToHexString(byte data)
            {
                // Always two upper-case digits: 10 gives "0A" and 171 gives "AB".
                string str = "";
                if (data < 16)
                    str += "0";           //处理大于16进制时，不应该加0，因为是2位16进制

                str += data.ToString("X");
                return str;
            }

            /// <summary>
            /// 将一个byte数组转换为Hex字符串
            /// </summary>
            /// <param name="data"></param>
            /// <param name="pos"></param>
            /// <param name="len"></param>
            /// <param name="space"></param>
            /// <returns></returns>
            public static string ByteToHexString(byte[] data, int pos, int length, string space)
            {
                // The separator goes between bytes only, so {0x01, 0xAB} with " " gives "01 AB",
                // and length 0 gives an empty string. Every index from pos to pos + length - 1
                // must exist in data.
                string str = "";
                for (int i = pos; i < pos + length; i++)
                {
                    str += ByteToHexString(data[i]);
                    if (i != pos + length - 1)
                        str += space;
                }
                return str;
            }

            public static string UshortToHexString(UInt16[] data, int pos, int length)
            {
                string str = "";
                for (int i = pos; i < pos + length; i++)
                {
                    // Each value is written high byte first with no separator, four digits per
                    // value: {0x1234, 0x00FF} gives "123400FF".
                    str += ByteToHexString((byte)(data[i] >> 8));
                    str += ByteToHexString((byte)(data[i] & 0xFF));
                }
                return str;
            }
        }
        #endregion

        #region 数学转换

        //数制转换的函数
        public class MyConvert
        {
            /// <summary>
            /// 十进制转二进制的函数
            /// </summary>
            /// <param name="d">带转换的数</param>
            /// <returns>转换的结果</returns>
            public static string DtoB(int d)
            {
                string str = "";

                //对于小于2不用转换
                if (d < 2)
                {

                    str = d.ToString();

                }

                //否则都需要先算出进制数的大小
                //假设d=13这个数
                //把13变成二进制是1101


                else
                {

                    int a;

                    //算出长度是一共有4位，所以要创建长度为4的数据
                    int n = 0;         //用n来控制长度
                    int temp = d;   //每次都需要先进行判断，使d不变

                    do
                    {

                        // n counts the halvings until the quotient drops below 2, which is one
                        // less than the number of digits. For 13 the quotients are 6, 3 and 1, so
                        // n = 3.
                        n++;
                        temp = temp / 2;            // temp=temp*(0.5)               

                    } while (temp >= 2);        // 当11/2=5 大于2 n=1 

                    // 所以长度为n，那么需要的更多是n+1   这一段都是为了算出长度


                    int[] z = new int[n];        //创建长度为n的数组,这一段都是创建数组


                    int m = 0;                 //用m这个数来控制数组数据

                    do
                    {

                        //进行二进制的转换主要是用除2取余数，然后倒着列。

                        a = d / 2;
                        // z collects remainders least significant first. For 13 it ends as {1, 0,
                        // 1}, and d is left at 1, the leading digit.
                        z[m++] = d % 2;       //这一段是下标运算，先运算z[m]=d%2，然后进行参数加1,是先后进行的。

                        //先进行取余操作，放在数组里面然后参数加1
                        d = a;                     //1101怎样用程序得出来，先算出13/2得到6并余1，2/1得0余1

                    } while (a >= 2);        //进行判断，当a大于大于等于2时候，对余数继续进行操作，否则，结束。

                    // The last quotient leads the string and z is appended in reverse, so 13 gives
                    // "1" + "1" + "0" + "1" = "1101".
                    str = d.ToString();
                    for (int j = z.Length - 1; j >= 0; j--)    //用z的长度控制只能使用到length的长度，
                    {
                        //如果是j>0那么从1到3是不够全的，因为1101只进行到1，最后一步的1没有弄出来。
                        str = str + z[j].ToString();

                    }

                }

                return str;

            }




            /// <summary>
            /// 十进制转八进制的数制转换函数
            /// </summary>
            /// <param name="d">带转换的数值</param>
            /// <returns>结果</returns>
            public static string DtoO(int d)
            {

                string str = "";
                if (d < 8)
                {

                    str = d.ToString();

                }

                else
                {

                    int a;


                    int n = 0;             //n用来控制长度的
                    int temp = d;       //有两个变量来控制，一个永远不变，一个改变
                    int temp1 = d;

                    do
                    {

                        n++;
                        // For 100 the quotients are 12 and then 1, so n = 2.
                        temp = temp / 8;     // temp=temp*(0.125)               

                    } while (temp >= 8);

                    int[] z = new int[n];        //创建长度为n的数组


                    int m = 0;                 //用m这个数来控制数组数据

                    do
                    {


                        a = d / 8;
                        // For 100 the remainders are 4 and 4, and d ends at 1.
                        z[m++] = d % 8;       //先运算z[m]=d%8，然后进行参数加1

                        //先进行取余操作，放在数组里面然后参数加1
                        d = a;                     //先算出13/8得到1并余5，1/8得0余1取完1后0小于8，所以结束。

                    } while (a >= 8);        //进行判断，当a大于等于8时候，对余数继续进行操作，否则，结束。

                    // 100 becomes "1" + "4" + "4" = "144".
                    str = d.ToString();
                    for (int j = z.Length - 1; j >= 0; j--)    //用z的长度控制只能使用到length的长度，
                    {

                        str = str + z[j].ToString();

                    }
                }


                return str;
            }



            /// <summary>
            /// 十进制转化为十六进制
            /// </summary>
            /// <param name="d">进制</param>
            /// <returns>转换结果</returns>
            public static string DtoX(int d)
            {

                string str = "";
                //先对d，小于16的数进行处理

                if (d < 16)
                {

                    // A single digit goes straight through Chang, so 11 gives "B".
                    str = Chang(d);

                }
                else         //对大于16的数进行处理
                {



                    int a;


                    int n = 0;             //n用来控制长度的
                    int temp = d;       //有两个变量来控制，一个永远不变，一个改变
                    int temp1 = d;

                    do
                    {

                        n++;
                        // For 4096 the quotients are 256, 16 and 1, so n = 3. For 255 one division
                        // gives 15, so n = 1.
                        temp = temp / 16;

                    } while (temp >= 16);

                    string[] z = new string[n];        //创建长度为n的数组


                    int m = 0;                 //用m这个数来控制数组数据

                    do
                    {


                        a = d / 16;
                        // Each remainder is turned into its hex digit before it is stored, so z
                        // holds strings, not numbers.
                        z[m++] = Chang(d % 16);       //先运算z[m]=d%16，然后进行参数加1
                        //先进行取余操作，放在数组里面然后参数加1
                        d = a;

                    } while (a >= 16);        //进行判断，当a大于等于16时候，对余数继续进行操作，否则，结束。



                    // 255 leaves remainder 15 and quotient 15, giving "F" + "F" = "FF". 4096
                    // leaves three zero remainders and quotient 1, giving "1000".
                    str = Chang(d);

                    for (int j = z.Length - 1; j >= 0; j--)    //用z的长度控制只能使用到length的长度，
                    {



                        str = str + z[j];

                    }



                }


                return str;



            }


            /// <summary>
            /// Maps 10 to 15 to the letters A to F. Every other value comes back as its decimal
            /// text, so only values below 16 give a single hex digit, and DtoX passes only such
            /// values.
            /// </summary>
            public static string Chang(int d)
            {
                string str = "";

                switch (d)
                {

                    case 10:
                        str = "A";
                        break;

                    case 11:
                        str = "B";
                        break;

                    case 12:
                        str = "C";
                        break;

                    case 13:
                        str = "D";
                        break;


                    case 14:
                        str = "E";
                        break;

                    case 15:
                        str = "F";
                        break;

                    default:
                        str = d.ToString();
                        break;



                }

                return str;


            }


            public static int XtoD(string instr)
            {
                // Convert.ToInt32 with base 16 gives 255 for "FF" and -1 for "FFFFFFFF". Text that
                // is not hex throws FormatException.
                return Convert.ToInt32(instr, 16);
            }







        }

        #endregion
    }
}
