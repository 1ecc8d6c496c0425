using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Its Update is empty, so this class never changes the currency text.
/// </summary>
public class UICurrencyText : BaseClass
{

    // Update is called once per frame
    private void Update()
    {
        
    }
}
