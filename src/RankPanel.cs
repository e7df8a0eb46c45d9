/*
 * Leaderboard panel. On start it loads the row prefab from Resources, finds the row container, and
 * builds one row per SaveManager entry with name, score and time. The clear button deletes the
 * saved file and the entries, then destroys the shown rows; the back button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    Transform control_Rank;
    public GameObject rankGrid;
    private void Start()
    {
        // This overwrites any prefab assigned in the inspector.
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = this.transform.Find("Rank").Find("control_Rank");
        GetControl<Button>("btn_Back").onClick.AddListener(()=> 
        {
            UIManager.GetInstance().HidePanel("RankPanel");
        });
        GetControl<Button>("btn_Clear").onClick.AddListener(()=> 
        {
            SaveManager.GetInstance().DeleteData();
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);
            }
        });
        UpdateRankDatas();
    }
    public void UpdateRankDatas()
    {
        // Each call appends rows without clearing existing ones.
        for (int i = 0; i < SaveManager.GetInstance().Datas.Count; i++)
        {
            GameObject grid = Instantiate(rankGrid, control_Rank);
            grid.transform.Find("Name").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].name;
            grid.transform.Find("Score").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].score+"";
            grid.transform.Find("Time").GetComponent<Text>().text = SaveManager.GetInstance().Datas[i].gameTime + "";
        }
    }
    private void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
    }
}
