/*
 * Keeps a networked object's pose in step through Photon. The owner sends position then rotation
 * on each serialization. Remote copies store what they receive, and a coroutine eases their
 * transform toward it every frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerNetworkMover : Photon.MonoBehaviour, IPunObservable
{
    Vector3 position;
    Quaternion rotation;
    float smoothing = 10f;

    void Start()
    {
        if (photonView.isMine)
        {

        }
        else
        {
            StartCoroutine("UpdateData");
        }
    }

    IEnumerator UpdateData()
    {
        while (true)
        {
            // Lerping by deltaTime times smoothing (10) closes about a sixth of the remaining gap
            // per frame at 60 fps.
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * smoothing);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * smoothing);
            yield return null;
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            // Values are read in the order they were written: position first, then rotation.
            position = (Vector3)stream.ReceiveNext();
            rotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
