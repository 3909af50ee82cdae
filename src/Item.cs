/*
 * Carries inspector-set item data: a name, description and function number plus separate real name
 * and description. Its lifecycle and collision callbacks are empty.
 */
using UnityEngine;
using Spine.Unity;

public class Item : MonoBehaviour
{
    public string itemName = "打球";
    public string itemDes = "你将可以跳的更高";
    public int itemFunc = 1;
    public string realItemName = "";
    public string realItemDes = "你将可以跳的更高";

    void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    { 
        
    }

    private void OnCollisionEnter2D (Collision2D collision)
    {
        
    }
}
