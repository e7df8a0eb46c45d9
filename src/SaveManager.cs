/*
 * Keeps the leaderboard as an in-memory list of Data and mirrors it to a file with one JSON object
 * per line under the persistent data path. InitDatas clears the list and reloads it from the file.
 * SavaNewData appends in memory only, so a new entry reaches the file only when LoadDataToRank
 * sorts, trims to ten and rewrites it. DeleteData removes both the file and the list.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public class SaveManager : SingletonBase<SaveManager>
{
    public List<Data> Datas = new List<Data>();
    public void InitDatas()
    {
        Debug.Log(Application.persistentDataPath);
        if (Datas != null)
        {
            Datas.Clear();
        }
        Debug.Log("初始化排行榜数据");
        StreamReader sr;
        try
        {
            sr = new StreamReader(Path.Combine(Application.persistentDataPath, "byJson.json"));
        }
        catch(Exception)
        {
            return;
        }
        string result;
        while((result = sr.ReadLine())!=null)
        {
            Datas.Add(JsonUtility.FromJson<Data>(result));
        }
        sr.Close();
        SortData();
    }
    
    public void SavaNewData(string name,int gameTime,int score)
    {
        Datas.Add(new Data(name,gameTime,score));
    }
    public void LoadDataToRank()
    {
        SortData();

        //打开写入器
        StreamWriter sw = new StreamWriter(Path.Combine(Application.persistentDataPath, "byJson.json"));

        //只记录10个数据
        if (Datas.Count > 10)
        {
            // Removing from the end down to index 10 keeps the ten highest scores after sorting;
            // for 13 entries, indices 12, 11 and 10 go.
            for(int i = Datas.Count - 1;i >= 10;i--)
            {
                Datas.RemoveAt(i);
            }
        }

        for (int i = 0; i < Datas.Count; i++)
        {
            sw.WriteLine(JsonUtility.ToJson(Datas[i]));
            Debug.Log(Datas[i].ToString());
        }
        //关闭
        sw.Close();
    }
    public void SortData()
    {
        // Sorts descending by score; List.Sort is unstable, so tied entries have no guaranteed
        // order.
        Datas.Sort((Data a,Data b)=> 
        {
            if (a.score > b.score)
                return -1;
            else if (a.score < b.score)
                return 1;
            return 0;
        });
    }
    public void DeleteData()
    {
        File.Delete(Path.Combine(Application.persistentDataPath, "byJson.json"));
        Datas.Clear();
    }
}
[Serializable]
public class Data
{
    public string name = "无名";
    public int gameTime;
    public int score;
    public string level = "";
    public Data(string name,int gameTime,int score)
    {
        this.name = name;
        this.gameTime = gameTime;
        this.score = score;
    }
    public override string ToString()
    {
        return name + ":" + score;
    }
}
