using UnityEngine;

/// <summary>
/// Flag holder with no logic; both flags start false.
/// </summary>
public class ZenskaKlasa : MonoBehaviour
{
    public bool ImaOdecu;
    public bool ImaTasnu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
