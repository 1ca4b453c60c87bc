using UnityEngine;

public class ButtonAnimationControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetAnimatorIsOpen(bool value) 
    {
        // The Animator must define a bool parameter named isOpen.
        GetComponent<Animator>().SetBool("isOpen", value);
    }
}
