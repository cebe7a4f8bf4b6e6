/*
 * Reads driver tuning settings and export scenarios from XML files in a Settings folder, using
 * forward-only XmlReader scans. The three string lookups share one Driver-matching rule and differ
 * only in which attribute of the found tag they return. ReadXMLOdbcTuning1 fills a whole tuning
 * object from one Driver matched by name. ReadXMLExport builds an array of insert/from pairs, and
 * DeserializeObject loads one OrderedItem through XmlSerializer. Each call opens and disposes its
 * own reader, so calls share no state and can come in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Xml;
using System.Xml.Serialization;

namespace SqlTools
{
    public class ReadFromXML
    {
        /// <summary>
        /// The settings path is relative, so it resolves against the process's current directory,
        /// and each call rescans the file from the start.
        /// </summary>
        public static string ReadXMLOdbcTuning(string strDriver,string serverVersion,string strTag)//将strDriver的参数值返回，strTag标识OdbcTuning.xml中的节点
        {
            using (XmlReader reader = XmlReader.Create("Settings\\ExtentionTunningODBC.xml"))
            {
                while (reader.ReadToFollowing("Driver"))                          //"<Driver name=若要读取此属性就在引号内加入此属性的名称
                {
                    // A Driver matches when its name equals strDriver ignoring case and its
                    // serverversion is missing, blank, or a case-insensitive prefix of
                    // serverVersion; for example serverversion "10" matches serverVersion "10.50"
                    // but not "9.0".
                    if (reader.GetAttribute("name").ToUpper() == strDriver.ToUpper() && (reader.GetAttribute("serverversion") == null || reader.GetAttribute("serverversion").Trim() == "" || serverVersion.ToUpper().IndexOf(reader.GetAttribute("serverversion").ToUpper()) == 0))
                    {
                        XmlReader reader1 = reader.ReadSubtree(); //读取"<Driver name="开始到对应的</Driver>结束的所有信息
                        // The subtree reader sees only this Driver's children; if the tag is
                        // absent the outer loop moves on to later Driver elements, so the first
                        // matching Driver that contains the tag supplies the value.
                        if(reader1.ReadToFollowing(strTag))
                            return  reader1.GetAttribute("value").Trim();
                    }
                }
                return null;
            }
        }
        public static string ReadPriorityXMLOdbcTuning(string strDriver, string serverVersion, string strTag)
        {
            using (XmlReader reader = XmlReader.Create("Settings\\ExtentionTunningODBC.xml"))
            {
                while (reader.ReadToFollowing("Driver"))                          //"<Driver name=若要读取此属性就在引号内加入此属性的名称
                {
                    if (reader.GetAttribute("name").ToUpper() == strDriver.ToUpper() && (reader.GetAttribute("serverversion") == null || reader.GetAttribute("serverversion").Trim() == "" || serverVersion.ToUpper().IndexOf(reader.GetAttribute("serverversion").ToUpper()) == 0))
                    {
                        XmlReader reader1 = reader.ReadSubtree(); //读取"<Driver name="开始到对应的</Driver>结束的所有信息
                        // Unlike the value lookup, once the tag is found a missing priority
                        // attribute returns null at once instead of trying later matching Driver
                        // elements.
                        if (reader1.ReadToFollowing(strTag))
                            if (reader1.GetAttribute("priority") == null)
                                return null;
                            else
                                return reader1.GetAttribute("priority").Trim();
                    }
                }
                return null;
            }
        }
        public static string ReadConcatenationXMLOdbcTuning(string strDriver, string serverVersion, string strTag)
        {
            using (XmlReader reader = XmlReader.Create("Settings\\ExtentionTunningODBC.xml"))
            {
                while (reader.ReadToFollowing("Driver"))                          //"<Driver name=若要读取此属性就在引号内加入此属性的名称
                {
                    if (reader.GetAttribute("name").ToUpper() == strDriver.ToUpper() && (reader.GetAttribute("serverversion") == null || reader.GetAttribute("serverversion").Trim() == "" || serverVersion.ToUpper().IndexOf(reader.GetAttribute("serverversion").ToUpper()) == 0))
                    {
                        XmlReader reader1 = reader.ReadSubtree(); //读取"<Driver name="开始到对应的</Driver>结束的所有信息
                        // Same rule as the priority lookup: a found tag without a concatenation
                        // attribute ends the search with null.
                        if (reader1.ReadToFollowing(strTag))
                            if (reader1.GetAttribute("concatenation") == null)
                                return null;
                            else
                                return reader1.GetAttribute("concatenation").Trim();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Matches by name only, ignoring serverversion, and reads just the first Driver with that
        /// name; fields whose tags are not found keep whatever they held before.
        /// </summary>
        public static void ReadXMLOdbcTuning1(ref OrderedItemOdbcTuning1 tunning,string strDriver)//一次读取所有标识,读取驱动的tunning信息并赋值
        {
            using (XmlReader reader = XmlReader.Create("Settings\\ExtentionTunningODBC.xml"))
            {
                while (reader.ReadToFollowing("Driver"))        //"<Driver name="
                {
                    if (reader.GetAttribute("name").ToUpper() == strDriver.ToUpper())
                    {
                        XmlReader reader1 = reader.ReadSubtree();
                        // These reads only move forward, so the tags must appear in this order;
                        // once one is missing, the reader runs to the end of the Driver and every
                        // later tag is left unset too.
                        if (reader1.ReadToFollowing("tables"))
                            tunning.tables = reader1.GetAttribute("value");     //如果XML中无此属性，则返回是null
                        if (reader1.ReadToFollowing("trigger"))
                            tunning.triggers = reader1.GetAttribute("value");
                        if (reader1.ReadToFollowing("view"))
                            tunning.views = reader1.GetAttribute("value");
                        if (reader1.ReadToFollowing("indexes"))
                            tunning.indexes = reader1.GetAttribute("value");
                        if (reader1.ReadToFollowing("storeprocedurename"))
                            tunning.storeprocedurename = reader1.GetAttribute("value");
                        if (reader1.ReadToFollowing("storeproceduresource"))
                            tunning.storeproceduresource = reader1.GetAttribute("value");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one OrderedItem per table element in document order; with no table elements the
        /// array is left as passed in.
        /// </summary>
        public static void ReadXMLExport(ref OrderedItem[] tunning)
        {
            int i = 0;
            using (XmlReader reader = XmlReader.Create("Settings\\ScenarioExport.xml"))
            {
                while (reader.ReadToFollowing("table"))        //"<table values="
                {
                    OrderedItem ordereditem1 = new OrderedItem();
                    XmlReader reader1 = reader.ReadSubtree();
                    // The subtree reader moves the shared underlying reader, so
                    // reader.GetAttribute below reads the values attribute of the insert or from
                    // element just reached.
                    reader1.ReadToFollowing("insert");
                    ordereditem1.insert = reader.GetAttribute("values");
                    reader1.ReadToFollowing("from");
                    ordereditem1.from = reader.GetAttribute("values");
                    // Grows the array by one per table: on the third table NewNum has 2 slots
                    // holding the earlier items, then tunning is rebuilt with 3 slots and index 2
                    // is filled.
                    OrderedItem[] NewNum = new OrderedItem[i];
                    if(tunning != null)
                        tunning.CopyTo(NewNum, 0);     //先把原来的保存在临时数组中
                    i++;                                //再+1
                    tunning = new OrderedItem[i];
                    NewNum.CopyTo(tunning, 0);          //再保存到更大了元素个数的数组中
                    tunning[i - 1] = new OrderedItem();
                    tunning[i - 1].insert = ordereditem1.insert;
                    tunning[i - 1].from = ordereditem1.from;
                }
            }      
        }

        /// <summary>
        /// On any failure, such as a missing file or XML that does not fit OrderedItem, the error
        /// is shown in a message box and tunning keeps its previous value.
        /// </summary>
        private void DeserializeObject(string filename, ref OrderedItem tunning)//一次读取所有标识
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OrderedItem));
                using (Stream fs = new FileStream(filename, FileMode.Open))
                    tunning = (OrderedItem)serializer.Deserialize(fs);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " " + e.StackTrace);
            }
        }

    }
}
