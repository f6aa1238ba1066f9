using UnityEngine;

/// <summary>
/// Marker component on a board slot; slotIndex names its position in the grid.
/// </summary>
public class Block : MonoBehaviour
{
    public int slotIndex;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
