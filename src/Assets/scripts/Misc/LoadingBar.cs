using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    private Vector3 startScale;

    private void Start()
    {
        startScale = transform.localScale;

        transform.position = new Vector3(transform.position.x + startScale.x, transform.position.y, transform.position.z);
    }

    private void Update()
    {
        transform.position = new Vector3(startScale.x, transform.position.y, transform.position.z);
    }
}
