using System.Collections.Generic;
using UnityEngine;
using Seldenor.Pathfinding;

/// <summary>
/// Renders all pooled grids in scene, including the gameobject creating and pooling.
/// </summary>
public class GridNodesRenderer : MonoBehaviour
{
    private static GridNodesRenderer _instance;

    // grid go prefab
    public GameObject Grid;

    public float Y = 0.2f;

    public bool IsShow = false;

    private bool isShow;

    // grids pool
    public Dictionary<int, GameObject> Grids;

    private readonly Dictionary<PathGridWeight, Color> _weightColors = new Dictionary<PathGridWeight, Color>()
            {
                {PathGridWeight.Block, Color.red},
                {PathGridWeight.FalloffOne, new Color(1,0.5647059f,0.5647059f)},
                {PathGridWeight.FalloffTwo, new Color(1,0.7411765f,0.7411765f)},
                {PathGridWeight.FalloffThree, Color.green}
            };

    public static GridNodesRenderer Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake ()
    {
        _instance = this;
        
    }

    /// <summary>
    /// Refresh this grids, calculate grid graph every time.
    /// </summary>
    public void Refresh()
    {
        GridGraph graph = AstarPath.Instance.Graph;
        int maxWidth = graph.Width;

        // First time initialzie graph, create grids
        if (Grids == null)
        {
            Grids = new Dictionary<int, GameObject>();
            for (int i = 0; i < maxWidth; i++)
            {
                for (int j = 0; j < maxWidth; j++)
                {
                    // create grid object
                    int key = UtilMap.MakeGridKey(i, j);
                    GridNode node = graph.Nodes[key];

                    // different weight represents different color.
                    // red is occupied, green is free.
                    Color weightColor = Color.Lerp(Color.red, Color.green, (float)node.Weight / graph.Falloff);

                    // The loaded prefab is written to the public Grid field, replacing any prefab
                    // set in the Inspector.
                    Grid = ((GameObject) AssetManager.GetAsset("Test/Grid.prefab"));

                    GameObject grid = Instantiate(Grid, new Vector3(node.Position.x, Y, node.Position.z), Quaternion.identity) as GameObject;
                    string name = node.ToString();

                    grid.name = name;
                    grid.GetComponentInChildren<TextMesh>().text = name;

                    // change grid color
                    grid.renderer.material.color = weightColor;

                    // parent to this object, keeping scene/hierarchy tidiness.
                    grid.transform.parent = transform;

                    // cache the game object for each node, better reused.
                    grid.SetActive(false);

                    Grids.Add(key, grid);
                }
            }
        }

        // Refresh every grid
        for (int i = 0; i < maxWidth; i++)
        {
            for (int j = 0; j < maxWidth; j++)
            {
                int key = UtilMap.MakeGridKey(i, j);
                GridNode node = graph.Nodes[key];
                Color weightColor = Color.Lerp(Color.red, Color.green, (float)node.Weight / graph.Falloff);

                GameObject grid = Grids[key];
                string name = node.ToString();
                grid.name = name;
                grid.transform.Find("Text").GetComponent<TextMesh>().text = name;
                // change grid color
                grid.renderer.material.color = weightColor;
            }
        }
    }

    /// <summary>
    /// Show this grids.
    /// </summary>
    public void Show()
    {
        foreach (var o in Grids.Values)
        {
            o.SetActive(isShow);
        }
    }

    void Update()
    {
        // The private copy makes Show run only on a change of IsShow, not every frame.
        if (IsShow == isShow)
        {
            return;
        }
        isShow = IsShow;

        Show();
    }
}
