/*
 * Plays a staged missile strike at this object's position as a Start coroutine: a fireball, then
 * three ground explosions 0.4 seconds apart, each with a sound and a camera shake. The sphere
 * collider is enabled only after the first 0.4 second wait, so the hit volume appears with the
 * first explosion rather than at spawn. Pinch zoom is turned off during the shakes and restored
 * one second after the last, about 2.2 seconds after start (0.4 + 0.4 + 0.4 + 1).
 */
using UnityEngine;
using System.Collections;

public class MissileBombSet : MonoBehaviour
{
    IEnumerator Start()
    {
        GameObject fireBall = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/2D_FireBall_01_Ani");
        // Each spawned effect is parented to this object and removed on its own timer: fireballs
        // after 0.5 seconds, ground explosions after 4.
        fireBall.transform.parent = transform;
        fireBall.GetComponent<Animation>().Play("MissileBomb1");
        Destroy(fireBall, 0.5f);

        SoundManager.Instance.PlaySound("Game/SFX_Aura_01", 0.0f, Vector3.zero, false);
        yield return new WaitForSeconds(0.4f);
        GetComponent<SphereCollider>().enabled = true;
        SoundManager.Instance.PlaySound("Game/SFX_Explode_09", 0.0f, Vector3.zero, false);
        GameObject groundExplode = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_01_static");
        groundExplode.transform.parent = transform;
        groundExplode.transform.position = transform.position;
        // Rotates the explosion prefab -90 degrees about X relative to this object.
        groundExplode.transform.localRotation = Quaternion.Euler(-90, 0, 0);

        GameObject fireBall1 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/2D_FireBall_01_Ani");
        fireBall1.transform.parent = transform;
        fireBall1.GetComponent<Animation>().Play("MissileBomb2");
        Destroy(fireBall1, 0.5f);
        Destroy(groundExplode, 4f);
        // Zoom comes back only when this coroutine reaches its last line, so it must run to
        // completion for pinch zoom to return.
        UISetting.Instance.gameObject.GetComponent<ButtonSetting>()._pinchZoom.enabled = false;
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.3f, 0.3f, 0f), 1f);

        yield return new WaitForSeconds(0.4f);
        SoundManager.Instance.PlaySound("Game/SFX_Explode_09", 0.0f, Vector3.zero, false);
        GameObject groundExplode1 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_01_static");
        groundExplode1.transform.parent = transform;
        groundExplode1.transform.position = transform.position;
        groundExplode1.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        GameObject fireBall2 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/2D_FireBall_01_Ani");
        fireBall2.transform.parent = transform;
        fireBall2.GetComponent<Animation>().Play("MissileBomb3");
        Destroy(fireBall2, 0.5f);
        Destroy(groundExplode1, 4f);
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.3f, 0.3f, 0f), 1f);

        yield return new WaitForSeconds(0.4f);
        SoundManager.Instance.PlaySound("Game/SFX_Explode_09", 0.0f, Vector3.zero, false);
        GameObject groundExplode2 = SingletonDontDestroy<Util>.Instance.LoadPrefabInstance("Effects/3D_GroundExplode_01_static");
        groundExplode2.transform.parent = transform;
        groundExplode2.transform.position = transform.position;
        groundExplode2.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        Destroy(groundExplode2, 4f);
        // The final shake is stronger, 0.4 instead of 0.3 on X and Y.
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.4f, 0.4f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        UISetting.Instance.gameObject.GetComponent<ButtonSetting>()._pinchZoom.enabled = true;
    }
}
