/*
 * Reads XML tables from Resources into lists of row objects. Each Read*Data method hands the
 * shared Read a factory that turns one element into a row, and the rows come out in document
 * order. Only SkinData takes values from the element's attributes; the other row types are built
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 读取Resources/DataXML下的数据表，每个表项一个对象
/// </summary>
public class XmlReader
{
    public class LevelData { }

    public class ItemData { }

    public class EndlessData { }

    public class SkinData
    {
        public int SkinID;
        public string SkinName;
        public string Description;
        public string SkinType;
        public string UnlockType;
        public int UnlockConditions;
        public int Price;
    }

    public static List<LevelData> ReadLevelData(string path)
    {
        return Read(path, e => new LevelData());
    }

    public static List<ItemData> ReadItemData(string path)
    {
        return Read(path, e => new ItemData());
    }

    public static List<EndlessData> ReadEndlessData(string path)
    {
        return Read(path, e => new EndlessData());
    }

    public static List<SkinData> ReadSkinData(string path)
    {
        // SkinID, UnlockConditions and Price go through int.Parse, so a missing or non-numeric
        // attribute throws and the whole read fails.
        return Read(path, e => new SkinData
        {
            SkinID = int.Parse(e.GetAttribute("SkinID")),
            SkinName = e.GetAttribute("SkinName"),
            Description = e.GetAttribute("Description"),
            SkinType = e.GetAttribute("SkinType"),
            UnlockType = e.GetAttribute("UnlockType"),
            UnlockConditions = int.Parse(e.GetAttribute("UnlockConditions")),
            Price = int.Parse(e.GetAttribute("Price")),
        });
    }

    /// <summary>
    /// 读取表：根节点下的每个元素是一个表项
    /// </summary>
    private static List<T> Read<T>(string path, Func<XmlElement, T> create)
    {
        // path is relative to a Resources folder and has no extension. When nothing loads as a
        // TextAsset, the result is null and reading .text throws.
        TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAsset.text);
        List<T> list = new List<T>();
        // Only direct children of the root become rows; comments and whitespace fail the
        // XmlElement test and are skipped.
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node is XmlElement element)
            {
                list.Add(create(element));
            }
        }
        return list;
    }
}
