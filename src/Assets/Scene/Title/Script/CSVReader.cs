/*
 * Loads a text asset from Resources into rows of fields, replacing the rows of any earlier call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class CSVReader : MonoBehaviour
{
    // 格納するリストを用意する
    public List<string[]> csvDatas = new List<string[]>();

    //csvファイルを読み込んで、内容をリストに格納するメソッド
    public void CSVRead(string FileName)
    {
        //reset
        csvDatas.Clear();

        //csvファイルを読み込む
        TextAsset csv = Resources.Load(FileName) as TextAsset;
        StringReader reader = new StringReader(csv.text);

        // リストにデータを格納する
        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            // A plain comma split, so a quoted field holding a comma is split too.
            csvDatas.Add(line.Split(','));
        }

    }
}
