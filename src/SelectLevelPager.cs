/*
 * Manages the level-select page. InitComponent resolves fixed child paths and the swipe threshold.
 * BeforeShow fills two grid pages with 32 level buttons built from saved states. The back button
 * fades this page out, destroys those buttons and fades HomePager in. The content panel holds the
 * two pages: the sign of its local x decides which page toggle is on. A press and release whose
 * horizontal travel reaches dragDistance slides the content by half its width toward the other
 * page. HomePager's isAnyBtnDown blocks input during transitions.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectLevelPager : BasePager<SelectLevelPager> , IPointerDownHandler , IPointerUpHandler
{
  [HideInInspector]
  public CanvasGroup _CanvasGroup_Select;
  Button _Button_Btn_Back2Home;
  const string _str_Button_Btn_Back2Home = "SelectLevelPage/Cell1/Btn_Back2Home";
  RectTransform _RectTransform_Content;
  const string _str_RectTransform_Content = "SelectLevelPage/Cell5/ScrollView_Level/Viewport/Content";
  Transform _Transform_Image_1;
  const string _str_Image_Image_1 = "SelectLevelPage/Cell5/ScrollView_Level/Viewport/Content/Image_1";
  Transform _Transform_Image_2;
  const string _str_Image_Image_2 = "SelectLevelPage/Cell5/ScrollView_Level/Viewport/Content/Image_2";
  Toggle _Toggle_Toggle_1;
  const string _str_GameObject_BgGroup_1 = "SelectLevelPage/Cell8/SelectTips/Toggle_1";
  Toggle _Toggle_Toggle_2;
  const string _str_GameObject_BgGroup_2 = "SelectLevelPage/Cell8/SelectTips/Toggle_2";
  List<GameObject> listLevel = new List<GameObject>();

  public override int pagerID
  {
    get { return (int)PagerID.SelectLevel; }
  }

  public override void InitComponent()
  {
    // The first child must carry the CanvasGroup that the back button fades out.
    _CanvasGroup_Select = transform.GetChild(0).GetComponent<CanvasGroup>();
    _Button_Btn_Back2Home = transform.Find(_str_Button_Btn_Back2Home).GetComponent<Button>();
    _RectTransform_Content = transform.Find(_str_RectTransform_Content).GetComponent<RectTransform>();
    _Transform_Image_1 = transform.Find(_str_Image_Image_1);
    _Transform_Image_2 = transform.Find(_str_Image_Image_2);

    _Toggle_Toggle_1 = transform.Find(_str_GameObject_BgGroup_1).GetComponent<Toggle>();
    _Toggle_Toggle_2 = transform.Find(_str_GameObject_BgGroup_2).GetComponent<Toggle>();

    dragDistance = StaticPlayerPrefs.DragPanelDistance;

  }

  public override void BindingEvent()
  {
    _Button_Btn_Back2Home.onClick.AddListener(Button_Btn_Back2Home_onClick);
  }

  void Button_Btn_Back2Home_onClick()
  {
    if (BasePager<HomePager>.Instance.isAnyBtnDown)
      return;

    // Set before the fades begin, so that clicks are ignored until the home page has finished
    // fading in; it is cleared there.
    BasePager<HomePager>.Instance.isAnyBtnDown = true;

    SingleFramework<AudioControl>.Instance.PlayClickAudio();

    _CanvasGroup_Select.DOFade(0, 0.3f).OnComplete(() =>
    {
      Hide();
      // The buttons are destroyed here because BeforeShow creates a fresh set of 32 every time the
      // page is shown; without this, each showing would add another set.
      for (int i = 0; i < listLevel.Count; i++)
      {
        Destroy(listLevel[i]);
      }

      listLevel.Clear();

      BasePager<HomePager>.Instance.Show();

      BasePager<HomePager>.Instance._CanvasGroup_HomePage.DOFade(1, 0.3f).OnComplete(() =>
      {
        BasePager<HomePager>.Instance.isAnyBtnDown = false;
      });

    });
  }

  public override void BeforeShow()
  {
    for (int i = 1; i <= 32; i++)
    {
      GameObject btnGroup = Instantiate(Resources.Load("Prefabs/BtnGroup", typeof(GameObject))) as GameObject;
      listLevel.Add(btnGroup);
      LevelItem _levelitem = btnGroup.GetComponent<LevelItem>();
      // Levels 1-16 go on the first page and 17-32 on the second. Each button's state comes from
      // the key Hw_LvState plus the level number, e.g. "_lvState_5".
      if (i <= 16)
      {
        _levelitem.transform.SetParent(_Transform_Image_1);
      }
      else if (i > 16 && i <= 32)
      {
        _levelitem.transform.SetParent(_Transform_Image_2);
      }
      _levelitem.transform.localPosition = Vector3.zero;
      _levelitem.transform.localScale = Vector3.one;
      _levelitem.InitInfo(PlayerPrefs.GetString(StaticPlayerPrefs.Hw_LvState + i), i);
    }
  }


  private Vector3 beginDrag;
  private float dragDistance;
  bool isCanDrag = true;


  void Update()
  {
    SetDragState();
  }


  void SetDragState()
  {
    // At exactly x = 0 neither toggle is changed.
    if (_RectTransform_Content.localPosition.x > 0)
    {
      _Toggle_Toggle_1.isOn = true;
    }
    else if (_RectTransform_Content.localPosition.x < 0)
    {
      _Toggle_Toggle_2.isOn = true;
    }
  }


  public void OnPointerDown(PointerEventData eventData)
  {
    if (BasePager<HomePager>.Instance.isAnyBtnDown)
      return;
    // 记录鼠标开始位置
    beginDrag = eventData.position;
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    if(BasePager<HomePager>.Instance.isAnyBtnDown)
      return;

    // isCanDrag is cleared for the whole 0.5 s slide, so another release cannot start a second
    // move from a position partway through the tween.
    if (isCanDrag)
    {
      // 如果滑动距离大于拖动阈值，切换下一个位置
      if (_RectTransform_Content.localPosition.x < 0)
      {
        // When the content is on the second page (x < 0), a rightward swipe of at least
        // dragDistance moves it right by half its width. On a 1080-wide screen, dragDistance is
        // 216 px.
        if (eventData.position.x - beginDrag.x >= dragDistance)
        {
          isCanDrag = false;
          _RectTransform_Content.DOLocalMoveX(_RectTransform_Content.localPosition.x + _RectTransform_Content.rect.width / 2, 0.5f).OnComplete(() =>
          {
            isCanDrag = true;
            SetDragState();
          });
        }
      }

      if (_RectTransform_Content.localPosition.x > 0)
      {
        // The mirror case: from the first page (x > 0), a leftward swipe of at least dragDistance
        // slides the content left by half its width.
        if (eventData.position.x - beginDrag.x <= -dragDistance)
        {
          isCanDrag = false;
          _RectTransform_Content.DOLocalMoveX(_RectTransform_Content.localPosition.x - _RectTransform_Content.rect.width / 2, 0.5f).OnComplete(() =>
          {
            isCanDrag = true;
            SetDragState();
          });
        }

      }
    }

  }

}
