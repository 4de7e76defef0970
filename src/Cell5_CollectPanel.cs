/*
 * Lets a user record gesture samples through the DrawGesture singleton. The toggle button shows or
 * hides the collection panel. Start begins collecting under the typed name. Save, or the S key,
 * stores the latest stroke's string under that name. Write puts all stored gestures into the file.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cell5_CollectPanel : MonoBehaviour {

    public static Cell5_CollectPanel Instance;
    private Button btnCollectSwitchPanel;
    private GameObject PanelCollect;
    private InputField inputField;
    private Button btnStartCollect;
    private Button btnSaveGesture;
    private Button btnWriteINI;

	// Use this for initialization
	void Start () {
        Instance = this;
        // Children are found by position. Child 1 is the toggle and child 2 is the panel, whose
        // children 0 to 3 must be the name field and the start, save and write buttons, in that
        // order.
        btnCollectSwitchPanel = transform.GetChild(1).GetComponent<Button>();
        PanelCollect = transform.GetChild(2).gameObject;
        inputField = PanelCollect.transform.GetChild(0).GetComponent<InputField>();
        btnStartCollect = PanelCollect.transform.GetChild(1).GetComponent<Button>();
        btnSaveGesture = PanelCollect.transform.GetChild(2).GetComponent<Button>();
        btnWriteINI = PanelCollect.transform.GetChild(3).GetComponent<Button>();
        btnCollectSwitchPanel.onClick.AddListener(()=> {
            PanelCollect.SetActive(!PanelCollect.activeSelf);
        });
        btnStartCollect.onClick.AddListener(() =>
       {
           // An empty name does nothing, so no gesture entry is created under a blank key.
           if (inputField.text == string.Empty)
           {
               return;
           }
           DrawGesture.Instance.StartCollectionWithName(inputField.text);
       });
        btnSaveGesture.onClick.AddListener(() =>
        {
            // Stores the string of the most recent stroke under the name last passed to
            // StartCollectionWithName, so Start has to be pressed first.
            DrawGesture.Instance.SaveNewRecognitionString(DrawGesture.Instance.LatelyRecognitionString);
        });
        btnWriteINI.onClick.AddListener(()=> {
            DrawGesture.Instance.SaveGesturesToINI();
        });
    }

    void Update()
    {
        // The S key is a shortcut for the save button and saves the latest stroke in the same way;
        // an S typed into the name field is only a letter.
        if (Input.GetKeyDown(KeyCode.S) && !inputField.isFocused)
        {
            DrawGesture.Instance.SaveNewRecognitionString(DrawGesture.Instance.LatelyRecognitionString);
        }
    }




}
