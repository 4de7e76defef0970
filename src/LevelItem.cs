/*
 * Drives one level button in the level-select grid. InitInfo turns a saved level-state string into
 * a numeric state and shows one of three child visuals. A click either loads that level's scene or
 * shows a locked tip. Press and release are passed on to SelectLevelPager so that swipes still
 * page the grid. Every pointer handler does nothing while HomePager's isAnyBtnDown is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{


  /// <summary>
  /// 1 means completed, 2 means current and playable, 3 means locked; it stays 0 if InitInfo got a
  /// string it does not match, and OnPointerClick treats 0 like locked.
  /// </summary>
  int _BtnState;
  int _showLevel;

  public void InitInfo(string levelState, int ShowLevel)
  {
    _showLevel = ShowLevel;
    // Child 0 is the current-level visual, child 1 the completed visual and child 2 the lock; an
    // unmatched string leaves the children's active state and _BtnState unchanged.
    switch (levelState)
    {
      case "_completePlayLevel":
        _BtnState = 1;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(1).GetChild(0).GetComponent<Text>().text = ShowLevel.ToString();
        transform.GetChild(2).gameObject.SetActive(false);
        break;

      case "_nowPlayLevel":
        _BtnState = 2;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ShowLevel.ToString();
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        break;

      case "_lockLevel":
        _BtnState = 3;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        break;
    }

  }



  public void OnPointerClick(PointerEventData eventData)
  {
    if (BasePager<HomePager>.Instance.isAnyBtnDown)
      return;

    SingleFramework<AudioControl>.Instance.PlayClickAudio();

    transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.1f).OnComplete(() =>
    {
      transform.DOScale(Vector3.one, 0.1f);
    });

    if (_BtnState == 1 || _BtnState == 2)
    {
      // The scene name is built from the level number, e.g. level 7 loads "LV_7".
      SceneManager.LoadScene("LV_" + _showLevel);
    }
    else
    {
      SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessageDelayHide("The Level is locked", 0.5f);
    }
  }


  public void OnPointerDown(PointerEventData eventData)
  {
    if(BasePager<HomePager>.Instance.isAnyBtnDown)
      return;

    // Passed on so that a swipe starting on a button still reaches SelectLevelPager's paging
    // logic.
    BasePager<SelectLevelPager>.Instance.OnPointerDown(eventData);
  }
  
  public void OnPointerUp(PointerEventData eventData)
  {
    if (BasePager<HomePager>.Instance.isAnyBtnDown)
      return;
    BasePager<SelectLevelPager>.Instance.OnPointerUp(eventData);
  }


}
