/*
 * Builds skid-mark strip meshes from points added while braking, cycling through a pool of
 * MeshFilters. initMesh moves to the next pool slot, shows it and clears the collected data.
 * addPoint then appends a left/right vertex pair for each sample, and updateMesh rebuilds
 * triangles and UVs from all pairs and writes them to the current slot's mesh. reset and Start
 * hide every slot and clear hasInitMesh, the flag that marks a strip as started.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 刹车霹痕脚本
/// </summary>
public class BrakeMark : MonoBehaviour
{

    public static BrakeMark instance;

    /// <summary>
    /// The wheel width.
    /// </summary>
    public float wheelWidth;
    /// <summary>
    /// The length of each section mesh
    /// </summary>
    public float markSectionLength;
    /// <summary>
    /// The ground offset.
    /// </summary>
    public float groundOffset;
    //产生的霹痕碎片数组
    public MeshFilter[] brakeMark;
    //记录当前使用的霹痕数组的下标
    [HideInInspector]
    public int currentMark;
    //标记是否初始化网格
    [HideInInspector]
    public bool hasInitMesh = false;

    /// <summary>
    /// Zeroed by initMesh, this value sets the texture's horizontal tiling in updateMesh.
    /// </summary>
    [HideInInspector]
    public int markSectionCount;

    /// <summary>
    /// 用于存储霹痕顶点
    /// </summary>
    List<Vector3> vertex = new List<Vector3>();

    /// <summary>
    /// 用于存储三角面的连接关系
    /// </summary>
    List<int> trianglesIndex = new List<int>();
    Vector2[] uvs;

    private Vector3 tempLeftPoint;
    private Vector3 tempRightPoint;
    
    private float t = 0;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// 用于动态生成霹痕网格
    /// </summary>
    /// <param name="pos">霹痕所处位置</param>
    /// <param name="sidewayDir">车身的横向方向向量</param>
    public void addPoint(Vector3 pos, Vector3 sidewayDir)
    {
        // The pair sits groundOffset above pos and half the wheel width to either side along
        // sidewayDir, so with a unit sidewayDir the two points are wheelWidth apart.
        tempLeftPoint = pos + Vector3.up * groundOffset - wheelWidth * sidewayDir * 0.5f;
        tempRightPoint = pos + Vector3.up * groundOffset + wheelWidth * sidewayDir * 0.5f;

        vertex.Add(tempLeftPoint);
        vertex.Add(tempRightPoint);

        GameFuncShow.Instance.GameShowUpdate();
    }

    public void initMesh()
    {
        // The index wraps, so with three filters the slots go 1, 2, 0, 1 and the oldest mark is
        // reused once the pool runs out.
        currentMark++;

        if (currentMark >= brakeMark.Length)
        {
            currentMark = 0;
        }

        brakeMark[currentMark].renderer.enabled = true;
        //清空有关生成霹痕的信息
        vertex.Clear();
        trianglesIndex.Clear();
        markSectionCount = 0;
        //这是霹痕已经初始化过了
        hasInitMesh = true;
        GameFuncShow.Instance.GameShowUpdate();
    }

    public void updateMesh()
    {
        // At least four vertices, which is two pairs, are needed to form one quad.
        if (currentMark < brakeMark.Length && brakeMark[currentMark].sharedMesh != null && vertex.Count >= 4)
        {
            uvs = new Vector2[vertex.Count];
            brakeMark[currentMark].mesh.Clear();
            trianglesIndex.Clear();

            // Each step joins two consecutive pairs with two triangles; with 6 vertices, i = 0 and
            // i = 2 give (2,1,0), (2,3,1), (4,3,2) and (4,5,3).
            for (int i = 0; i < vertex.Count - 2; i += 2)
            {
                trianglesIndex.Add(i + 2);
                trianglesIndex.Add(i + 1);
                trianglesIndex.Add(i);
                trianglesIndex.Add(i + 2);
                trianglesIndex.Add(i + 3);
                trianglesIndex.Add(i + 1);
            }

            for (int i = 0; i < vertex.Count / 2; i++)
            {
                // t rises from 0 toward 1 along the strip; with 6 vertices the pairs get t = 0,
                // 1/3 and 2/3, so left vertices map to (t,1) and right ones to (t,0).
                t = 2 * i / (float)vertex.Count;
                uvs[2 * i] = Vector2.Lerp(Vector2.up, Vector2.one, t);
                uvs[2 * i + 1] = Vector2.Lerp(Vector2.zero, Vector2.right, t);
            }
            brakeMark[currentMark].mesh.vertices = vertex.ToArray();
            brakeMark[currentMark].mesh.triangles = trianglesIndex.ToArray();
            brakeMark[currentMark].mesh.uv = uvs;
            brakeMark[currentMark].mesh.RecalculateBounds();
            // The texture repeats markSectionCount times along the strip.
            brakeMark[currentMark].renderer.material.mainTextureScale = new Vector2(markSectionCount, 1.0f);
        }
        GameFuncShow.Instance.FuncShowLogic();
    }
    public void reset()
    {
        currentMark = 0;
        for (int i = 0; i < brakeMark.Length; i++)
        {
            brakeMark[i].renderer.enabled = false;
        }
        hasInitMesh = false;
    }
    public void stopUpdate()
    {
        hasInitMesh = false;
    }
    void Start()
    {
        currentMark = 0;
        for (int i = 0; i < brakeMark.Length; i++)
        {
            brakeMark[i].renderer.enabled = false;
        }
        hasInitMesh = false;
    }
}
