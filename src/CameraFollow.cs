/*
 * Update computes a target from the player's position clamped to x -1.2..15 and y -1.5..2.5,
 * keeping the camera's own z. FixedUpdate eases toward it by Time.deltaTime*lerpSpeed of the gap
 * each step. For example, player x 20 gives target x 15.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Vector3 targetPos;
    public float lerpSpeed;

    private void Start()
    {
        
    }
 
    private void Update()
    {
        
        targetPos.x =Mathf.Clamp( GameManager.GetInstance().player.transform.position.x,-1.2f,15f);
        targetPos.y = Mathf.Clamp(GameManager.GetInstance().player.transform.position.y, -1.5f, 2.5f);
        targetPos.z = this.transform.position.z;
    }
    
    public void LateUpdate()
    {
        
    }

    private void FixedUpdate()
    {
        this.transform.position = Vector3.Lerp(this.transform.position, targetPos, Time.deltaTime*lerpSpeed);
    }
}
