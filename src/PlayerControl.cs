/*
 * Controls the player in level scenes. Init caches components and registers a click handler on
 * PlayerClickPanel that resets velocity and pushes the body up, but only while LvPager reports a
 * game that has begun, is unpaused and is not yet won or lost. The body stays kinematic and plays
 * its idle animation until BeginGame releases it, and GamePause and GameContinue switch kinematic
 * back on and off. Touching a collider tagged Defeated breaks the player into pieces and starts
 * LvPager's defeat coroutine. Entering a trigger tagged Victory hides the player and starts
 * LvPager's victory coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerControl : SingleFramework<PlayerControl>
{
  Rigidbody2D _rigidbody2D;
  BoxCollider2D _boxCollider2D;

  GameObject _deathPieces;

  GameObject _Tail;
  UnityEngine.UI.Image _ImagePlayer;

  Animation _anim;

  GameObject _ClickPanel;

  public override void Init()
  {
    _boxCollider2D = transform.GetComponent<BoxCollider2D>();
    _rigidbody2D = transform.GetComponent<Rigidbody2D>();
    _deathPieces = transform.Find("DeathPieces").gameObject;
    _Tail = transform.Find("Tail").gameObject;
    _ImagePlayer = transform.GetComponent<UnityEngine.UI.Image>();
    _anim = transform.GetComponent<Animation>();
    _ClickPanel = GameObject.Find("PlayerClickPanel");
    C_EventTrigger.Add_PointEvent(_ClickPanel, C_TriggerType_Point.PointerClick, (PointerEventData PInfo) =>
    {
      if (!BasePager<LvPager>.Instance.isBeginGame || BasePager<LvPager>.Instance.isVictory || BasePager<LvPager>.Instance.isDefeated || BasePager<LvPager>.Instance.isPause)
        return;
      // Zeroing velocity first gives every tap the same jump height, whatever the current fall
      // speed.
      _rigidbody2D.velocity = Vector3.zero;
      _rigidbody2D.AddForce(Vector2.up * 190);
    });
  }


  protected override void _Start()
  {
    _rigidbody2D.isKinematic = true;
    _anim.Play();
  }

  //开始游戏
  public void BeginGame()
  {
    _anim.Stop();
    _rigidbody2D.isKinematic = false;
  }

  void FixedUpdate()
  {

  }




  void PlayerDie()
  {
    _ImagePlayer.enabled = false;
    _Tail.SetActive(false);
    _deathPieces.SetActive(true);
    _boxCollider2D.enabled = false;

    int iChild = _deathPieces.transform.childCount;
    for (int i = 0; i < iChild; i++)
    {
      Vector2 force = new Vector2(0, 0);
      force.y = Random.Range(1f, 2f);
      // x ranges from -0.5 to 1 and y from 1 to 2, both multiplied by 260, so the pieces fly
      // mostly upward and somewhat to the right.
      force.x = Random.Range(-0.5f, 1);
      GameObject go = _deathPieces.transform.GetChild(i).gameObject;

      go.GetComponent<Rigidbody2D>().AddForce(force * 260);
    }
  }


  public void GamePause()
  {
    _rigidbody2D.isKinematic = true;
    _rigidbody2D.velocity = Vector3.zero;
  }

  public void GameContinue()
  {
    _rigidbody2D.isKinematic = false;
  }


  void OnCollisionEnter2D(Collision2D collision)
  {


    if (collision.gameObject.tag == "Defeated")
    {
      // In this mode the obstacle is destroyed and the player is moved to local x = -100 instead
      // of dying.
      if (Z_WuDiTest.isWuDi)
      {
        SingleFramework<AudioControl>.Instance.PlayTestAudio();

        Destroy(collision.gameObject);

        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(-100, pos.y, pos.z);
      }
      else
      {
        PlayerDie();
        StartCoroutine(BasePager<LvPager>.Instance.GameDefeated());
      }
    }
  }

  void OnTriggerEnter2D(Collider2D collider)
  {
    if (collider.gameObject.tag == "Victory")
    {
      _ImagePlayer.enabled = false;

      _Tail.SetActive(false);

      StartCoroutine(BasePager<LvPager>.Instance.GameVictory());
    }
  }
}
