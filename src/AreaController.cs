/*
 * Shows one of two area-title canvases depending on which trigger area the player is in. Start
 * hides both canvases and wires each area's enter and leave events to this controller's show and
 * fade-out calls. Every frame, Update passes the player's position to both areas, but only when
 * the player is a Human. Show picks a canvas from the areas' current state, and Hide fades both
 * out.
 */
using UnityEngine;

public class AreaController : MonoBehaviour, IPlayerResponsible
{
    // フェードさせるキャンバスの設定
    [SerializeField]
    protected CanvasGroupFader sunkenGarden;
    [SerializeField]
    protected CanvasGroupFader galleria;

    // フェードさせるトリガーの設定
    [SerializeField]
    protected Area sunkenGardenArea;
    [SerializeField]
    protected Area galleriaArea;

    public CharacterBase Player { get; set; }

    protected void Start()
    {
        // キャンバスは普段は見えないようにしておく
        sunkenGarden.HideImmediate();
        galleria.HideImmediate();

        // トリガーを設定
        sunkenGardenArea.onEnter.AddListener(() => ShowSunkunGarden());
        // Leaving fades only that area's canvas, using outDuration rather than the fixed 0.5 used
        // when switching.
        sunkenGardenArea.onLeave.AddListener(() => sunkenGarden.FadeOut(outDuration, 0));

        galleriaArea.onEnter.AddListener(() => ShowGalleria());
        galleriaArea.onLeave.AddListener(() => galleria.FadeOut(outDuration, 0));
    }

    /// <summary>
    /// Quickly fades the other canvas, then runs the full sequence; with the defaults that is 3 in,
    /// 10 interval, 3 out.
    /// </summary>
    protected void ShowSunkunGarden()
    {
        // "猫の目Galleria"の表示を消す
        galleria.FadeOut(0.5f,0);

        // "沈む庭"キャンバスを表示状態にする
        sunkenGarden.FadeInOut(inDuration, interval, outDuration);
    }

    protected void ShowGalleria()
    {
        // "沈む庭"の表示を消す
        sunkenGarden.FadeOut(0.5f,0);

        //  "猫の目Galleria"キャンバスを表示状態にする
        galleria.FadeInOut(inDuration, interval, outDuration);
    }

    // プレイヤーのいる領域に応じて表示
    public void Show()
    {
        // プレイヤーがセットされていない、プレイヤーが鳥なら表示しない
        if (Player == null || Player is Bird)
        {
            return;
        }

        // プレイヤーの領域内に入っているかチェック
        Detect();

        // 沈む庭領域にプレイヤーが入っていたら表示する
        if (sunkenGardenArea.IsEnter)
        {
            ShowSunkunGarden();
        }
        // 猫の目Galleria領域にプレイヤーが入っていたら表示する
        else if (galleriaArea.IsEnter)
        {
            ShowGalleria();
        }
    }

    // 非表示
    public void Hide()
    {
        sunkenGarden.FadeOut(0.5f,0); 
        galleria.FadeOut(0.5f,0);
    }

    protected void Detect()
    {
        // プレイヤーが人間の場合のみ実行
        if (Player != null && Player is Human)
        {
            // プレイヤー検出
            sunkenGardenArea.Detect(Player.transform.position);
            galleriaArea.Detect(Player.transform.position);
        }
    }

    protected void Update()
    {
        Detect();
    }


    // キャンバスの表示の際のフェイドの設定
    [SerializeField]
    protected float inDuration = 3.0f;
    [SerializeField]
    protected float interval = 10.0f;
    [SerializeField]
    protected float outDuration = 3.0f;
}
