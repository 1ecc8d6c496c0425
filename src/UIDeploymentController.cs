/*
 * Toggles a deployment panel: one click slides it left by the serialized offset and shows the
 * level's areas, and the next click moves it back and hides them. Each frame it also shows the
 * current currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDeploymentController : BaseClass
{
    [SerializeField]private float m_fMoveOffset = 0;
    private Vector2 m_v2StartPos;
    private Vector2 m_v2EndPos;
    private bool m_bOpened = false;

    public Text m_currencyText;


    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        m_v2StartPos = transform.localPosition;
        // For example, a start position of (100,0) with an offset of 30 gives an open position of
        // (70,0).
        m_v2EndPos = m_v2StartPos - new Vector2(m_fMoveOffset, 0);
    }

    public void OnButtonClick()
    {
        if (m_bOpened)
        {
            transform.localPosition = m_v2StartPos;
            GetLevelManager.SetAreasVisisble(false);
        }
        else
        {
            transform.localPosition = m_v2EndPos;
            GetLevelManager.SetAreasVisisble(true);
        }
        m_bOpened = !m_bOpened;
    }


    // Update is called once per frame
    void Update()
    {

        m_currencyText.text = GetLevelManager.m_iCurrency.ToString();
    }
}
