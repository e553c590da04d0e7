/*
 * Trigger marker whose SetEnableAisle forwards its AisleNum to the Aisle component on its parent
 * object.
 */
using UnityEngine;

public class AisleItem : MonoBehaviour
{
    public int AisleNum;
    public bool AisleIsEnable;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void SetEnableAisle()
    {
        transform.parent.GetComponent<Aisle>().EnableAisle(AisleNum);
    }
}
