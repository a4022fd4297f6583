/*
 * Holds colours set in the Inspector, with no behaviour of its own. There are two parallel sets of
 * eleven colours, one for the start stage, one for the cave stage and one for each of stages 0 to
 * 8.
 */
using UnityEngine;

public class GameWaterColor : MonoBehaviour {
    public Color STAGESTART_WATERCOLOR;
    public Color STAGECAVE_WATERCOLOR;
    public Color STAGE0_WATERCOLOR;
    public Color STAGE1_WATERCOLOR;
    public Color STAGE2_WATERCOLOR;
    public Color STAGE3_WATERCOLOR;
    public Color STAGE4_WATERCOLOR;
    public Color STAGE5_WATERCOLOR;
    public Color STAGE6_WATERCOLOR;
    public Color STAGE7_WATERCOLOR;
    public Color STAGE8_WATERCOLOR;

    /// <summary>
    /// The MIAOBIAN set mirrors the water set above, entry for entry in the same stage order.
    /// </summary>
    public Color STAGESTART_MIAOBIANCOLOR;
    public Color STAGECAVE_MIAOBIANCOLOR;
    public Color STAGE0_MIAOBIANCOLOR;
    public Color STAGE1_MIAOBIANCOLOR;
    public Color STAGE2_MIAOBIANCOLOR;
    public Color STAGE3_MIAOBIANCOLOR;
    public Color STAGE4_MIAOBIANCOLOR;
    public Color STAGE5_MIAOBIANCOLOR;
    public Color STAGE6_MIAOBIANCOLOR;
    public Color STAGE7_MIAOBIANCOLOR;
    public Color STAGE8_MIAOBIANCOLOR;
}
