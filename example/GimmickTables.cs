using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    /// <summary>
    /// Stands in for the move table's animation clip: the part slides sideways and back, over and over.
    /// </summary>
    public class TableMoveClip : MonoBehaviour
    {
        public float width = 0.25f;
        public float period = 4f;
        float time;

        void Update()
        {
            time += Time.deltaTime;
            Vector3 p = transform.localPosition;
            transform.localPosition = new Vector3(width * Mathf.Sin(time * 2f * Mathf.PI / period), p.y, p.z);
        }
    }

    public static partial class Scenes
    {
        /// <summary>The parts of a table's net: the net that the ball meets, the net that shows, and its two posts.</summary>
        struct NetParts
        {
            public GameObject net, opacity, post, post1;
        }

        /// <summary>
        /// The tables a match is played on, one a gimmick number: 0 the plain table, which the scene
        /// shows, then the seven gimmicks, hidden until GimickManager shows one.
        /// </summary>
        static GimickManager Gimmicks(PlayGameController game, BallMove ball, EnemyRacket enemy, Dropdown dropdown)
        {
            EnemyAI ai = enemy.GetComponent<EnemyAI>();
            var manager = Hidden(Obj("GimmickManager", null, typeof(GimickManager))).GetComponent<GimickManager>();
            Set(manager, "dropDown", dropdown);
            var tables = new GameObject[8];

            tables[0] = Obj("NormalTable");
            TablePart("Table", tables[0].transform, 0, 0, 1.525f, 2.74f);
            Net(tables[0].transform);

            // 1 Hole: an opening on the right of each half; the CPU keeps its aim left of it.
            tables[1] = Gimmick(manager, "HoleTable");
            foreach (float side in new[] { -1f, 1f })
            {
                TablePart("Table", tables[1].transform, -0.20625f, 0.685f * side, 1.1125f, 1.37f);
                TablePart("Table", tables[1].transform, 0.55625f, 0.2f * side, 0.4125f, 0.4f);
                TablePart("Table", tables[1].transform, 0.55625f, 1.185f * side, 0.4125f, 0.37f);
            }
            Edges(tables[1], ai, Net(tables[1].transform), 0.3f, 0.65f);

            // 3 ForeHole: an opening at each side of the player's half; the CPU aims between them.
            tables[3] = Gimmick(manager, "ForeHoleTable");
            TablePart("Table", tables[3].transform, 0, 0.685f, 1.525f, 1.37f);
            TablePart("Table", tables[3].transform, 0, -0.685f, 0.8f, 1.37f);
            foreach (float side in new[] { -1f, 1f })
            {
                TablePart("Table", tables[3].transform, 0.58125f * side, -0.2f, 0.3625f, 0.4f);
                TablePart("Table", tables[3].transform, 0.58125f * side, -1.185f, 0.3625f, 0.37f);
            }
            Edges(tables[3], ai, Net(tables[3].transform), 0.35f, 0.35f);

            // 2 Slide: each half slides sideways when the ball lands on it and comes back after the point.
            tables[2] = Gimmick(manager, "SlideTable");
            EdgeSetting slideEdges = Edges(tables[2], ai, Net(tables[2].transform), 0.65f, 0.65f);
            Set(slideEdges, "edgeChange", false);
            // The halves' frame is turned so that their z runs across the table, as SlideTable slides them.
            GameObject halves = Obj("Halves", tables[2].transform);
            halves.transform.localRotation = Quaternion.Euler(0, 90f, 0);
            foreach (float side in new[] { -1f, 1f })
            {
                GameObject half = Obj(side < 0 ? "PlayerHalf" : "EnemyHalf", halves.transform, typeof(BoxCollider), typeof(MeshRenderer), typeof(SlideTable));
                half.tag = "Table";
                half.transform.localPosition = new Vector3(-0.685f * side, 0.735f, 0);
                half.GetComponent<BoxCollider>().size = new Vector3(1.37f, 0.05f, 1.525f);
                half.GetComponent<BoxCollider>().bounciness = 0.9f;
                var slide = half.GetComponent<SlideTable>();
                Set(slide, "gameControllerBase", game);
                Set(slide, "moveRight", side < 0);
                Set(slide, "ball", ball);
                Set(slide, "edgeSet", slideEdges);
                Set(slide, "slideVolume", new Vector3(0, 0, -0.25f * side));
                Set(slide, "moveSpeed", 4f);
                if (side < 0) Set(half.AddComponent<SlideGimmick>(), "enemy", ai);
            }

            // 4 Slope: the CPU's half leans to one side; a ball landing on it makes the CPU aim again.
            tables[4] = Gimmick(manager, "SlopeTable");
            TablePart("Table", tables[4].transform, 0, -0.685f, 1.525f, 1.37f);
            GameObject slope = TablePart("Slope", tables[4].transform, 0, 0.685f, 1.525f, 1.37f);
            slope.transform.rotation = Quaternion.Euler(0, 0, 8f);
            Set(slope.AddComponent<SlopeGimmick>(), "enemy", enemy);
            Net(tables[4].transform);

            // 5 Hit: the net swings to and fro about its middle.
            tables[5] = Gimmick(manager, "HitTable");
            TablePart("Table", tables[5].transform, 0, 0, 1.525f, 2.74f);
            NetParts swing = Net(tables[5].transform);
            var rotate = tables[5].AddComponent<NetRotate>();
            Set(rotate, "net", swing.net);
            Set(rotate, "moveSpeed", 15f);
            Set(rotate, "maxAngle", 20f);
            Set(rotate, "netOpacity", swing.opacity);
            Set(rotate, "netOpacityDefaultSize", Vector3.one);
            Set(rotate, "netOpacityChengeSize", new Vector3(1, 1, 1.2f));
            Set(rotate, "netSurporter", swing.post);
            Set(rotate, "netSurporter_1", swing.post1);
            Set(rotate, "netSurporterDefaultPosition", swing.post.transform.localPosition);
            Set(rotate, "netSurporterDefaultPosition_1", swing.post1.transform.localPosition);
            Set(rotate, "netSurporterChengePosition", swing.post.transform.localPosition * 1.2f);
            Set(rotate, "netSurporterChengetPosition_1", swing.post1.transform.localPosition * 1.2f);

            // 6 Move: the player's half, narrower, slides from side to side; the CPU aims at it.
            tables[6] = Gimmick(manager, "MoveTable");
            TablePart("Table", tables[6].transform, 0, 0.685f, 1.525f, 1.37f);
            GameObject moving = TablePart("MovingHalf", tables[6].transform, 0, -0.72f, 1f, 1.3f);
            Set(moving.AddComponent<MoveTable>(), "enemy", ai);
            moving.AddComponent<TableMoveClip>();
            Net(tables[6].transform);

            // 7 FallOut: the top in pieces, five across and four along each half; a piece the ball leaves may drop.
            tables[7] = Gimmick(manager, "FallOutTable");
            GameObject pieces = Obj("FallOutManager", tables[7].transform, typeof(FallOutManager));
            Set(pieces.GetComponent<FallOutManager>(), "ball", ball);
            Set(pieces.GetComponent<FallOutManager>(), "enemy", ai);
            for (int x = 0; x < 5; x++)
            {
                for (int z = 0; z < 8; z++)
                {
                    GameObject piece = TablePart("Piece", pieces.transform, 0.305f * (x - 2), 0.3425f * (z - 3.5f), 0.305f, 0.3425f);
                    var fall = piece.AddComponent<FallOutGimmick>();
                    Set(fall, "gameControllerBase", game);
                    Set(fall, "ball", ball);
                }
            }
            Net(tables[7].transform);

            Set(manager, "gimick", tables);
            return manager;
        }

        static GameObject Gimmick(GimickManager manager, string name)
        {
            return Hidden(Obj(name, manager.transform));
        }

        /// <summary>A piece of a table's top at the top's height, its centre at (x, z), w across and l along.</summary>
        static GameObject TablePart(string name, Transform parent, float x, float z, float w, float l)
        {
            GameObject part = Obj(name, parent, typeof(BoxCollider), typeof(MeshRenderer));
            part.tag = "Table";
            part.transform.position = new Vector3(x, 0.735f, z);
            part.GetComponent<BoxCollider>().size = new Vector3(w, 0.05f, l);
            part.GetComponent<BoxCollider>().bounciness = 0.9f;
            return part;
        }

        /// <summary>The net across z 0; the net that shows and its posts stand in a frame turned so that their z runs across the table.</summary>
        static NetParts Net(Transform parent)
        {
            var parts = new NetParts { net = Obj("Net", parent, typeof(BoxCollider)) };
            parts.net.tag = "Net";
            parts.net.transform.position = new Vector3(0, 0.83625f, 0);
            parts.net.GetComponent<BoxCollider>().size = new Vector3(1.83f, 0.1525f, 0.01f);
            parts.net.GetComponent<BoxCollider>().bounciness = 0.1f;
            GameObject frame = Obj("NetFrame", parts.net.transform);
            frame.transform.localPosition = new Vector3(0, 0.688f, 0);
            frame.transform.localRotation = Quaternion.Euler(0, 90f, 0);
            parts.opacity = Obj("NetOpacity", frame.transform, typeof(MeshRenderer));
            parts.opacity.transform.localPosition = new Vector3(0, -0.688f, 0);
            parts.post = Obj("NetSurporter", frame.transform, typeof(MeshRenderer));
            parts.post.transform.localPosition = new Vector3(0, -0.6893f, 0.9125f);
            parts.post1 = Obj("NetSurporter_1", frame.transform, typeof(MeshRenderer));
            parts.post1.transform.localPosition = new Vector3(0, -0.6893f, -0.9125f);
            return parts;
        }

        /// <summary>Where the CPU may aim on this table, and the net it stretches.</summary>
        static EdgeSetting Edges(GameObject table, EnemyAI ai, NetParts net, float right, float left)
        {
            var edges = table.AddComponent<EdgeSetting>();
            Set(edges, "enemy", ai);
            Set(edges, "edgeChange", true);
            Set(edges, "netOpacity", net.opacity);
            Set(edges, "netSurporter", net.post);
            Set(edges, "netSurporter_1", net.post1);
            Set(edges, "rightPos", right);
            Set(edges, "leftPos", left);
            Set(edges, "netSurporterChengePosition", net.post.transform.localPosition);
            Set(edges, "netSurporterChengetPosition_1", net.post1.transform.localPosition);
            return edges;
        }
    }
}
