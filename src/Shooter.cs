/*
 * Manages the player's weapons. Start loads ammo for each owned gun from its store level. Update
 * raycasts through the screen centre to show or hide a zombie health bar. Fire and FireAuto pass
 * input to the current weapon according to its mode. LateUpdate sets the main camera's field of
 * view by weapon type, and the DrawShootingRay overloads create line renderers from below the
 * camera to hit points, parented under the field handler found in Start. The static instance holds
 * the first Shooter to run Awake.
 */
using System;
using UnityEngine;

public class Shooter : MonoBehaviour
{
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        this.fieldHandler =
            (FieldEventHandler) UnityEngine.Object.FindObjectOfType(typeof(FieldEventHandler));
        // The loop starts at 1, so weapons[0] keeps its own ammo values, and weapon i reads store
        // index i-1. For example, GunLevels[0] = 2 gives totalAmmo = WeaponsAmmo[0][1] minus one
        // magazine, because that magazine is already loaded.
        for (int i = 1; i < this.weapons.Length; i++)
        {
            if (StoreData.GunLevels[i - 1] > 0)
            {
                this.weapons[i].data.currentAmmo = this.weapons[i].data.magazineCapacity;
                this.weapons[i].data.totalAmmo =
                    Store.WeaponsAmmo[i - 1][StoreData.GunLevels[i - 1] - 1] - this.weapons[i].data.magazineCapacity;
            }
            else
            {
                // A gun at level 0 is unowned and gets no ammo.
                this.weapons[i].data.currentAmmo = 0;
                this.weapons[i].data.totalAmmo = 0;
            }
        }
    }

    private void Update()
    {
        // Viewport point (0.5, 0.5) is the screen centre. If the ray hits nothing, the health UI
        // keeps its last state.
        if(Physics.Raycast(camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out this._ZombieHealthCheckHit))
        {
            if(this._ZombieHealthCheckHit.transform.GetComponent<Zombie>() != null)
            {
                ZombieHealthUI.instance.Show(true);
                ZombieHealthUI.instance.SetHealthPercentage(Global.ClampFloat(this._ZombieHealthCheckHit.transform.GetComponent<Zombie>().health, this._ZombieHealthCheckHit.transform.GetComponent<Zombie>().maxHealth));
            }
            else
            {
                ZombieHealthUI.instance.Show(false);
            }
        }
    }

    public void Fire()
    {
        // Fire only triggers non-automatic weapons and FireAuto only automatic ones, so each input
        // path fires just the matching kind.
        if (!this.weapons[this.currentWeapon].data.isAuto)
            this.weapons[this.currentWeapon].Fire();
    }

    public void FireAuto()
    {
        if (this.weapons[this.currentWeapon].data.isAuto)
            this.weapons[this.currentWeapon].Fire();
    }

    private void LateUpdate()
    {
        // A rifle zooms to field of view 18, and the inequality check skips rewriting it every
        // frame. Any other weapon resets it to 35.
        if(weapons[currentWeapon].data.weaponType == GunType.Rifle && Camera.main.fieldOfView != 18)
        {
            Camera.main.fieldOfView = 18;
        }
        else if(weapons[currentWeapon].data.weaponType != GunType.Rifle)
        {
            Camera.main.fieldOfView = 35;
        }
    }

    public void DrawShootingRay(Vector3 hitPoint)
    {
        GameObject g = new GameObject("line");
        g.AddComponent<LineRenderer>();
        g.GetComponent<LineRenderer>().SetVertexCount(2);
        g.GetComponent<LineRenderer>().SetWidth(0.02f, 0.05f);
        g.GetComponent<LineRenderer>().material = new Material(lineMaterial);
        // The line starts one unit below the camera position and ends at the hit point.
        g.GetComponent<LineRenderer>().SetPosition(0, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 1, Camera.main.transform.position.z));
        g.GetComponent<LineRenderer>().SetPosition(1, hitPoint);
        g.AddComponent<Dissolver>();
        // This needs fieldHandler, which Start looks up, to be set before any ray is drawn.
        g.transform.parent = fieldHandler.transform;
    }

    public void DrawShootingRay(RaycastHit[] points)
    {
        // Each hit gets its own line, built the same way as in the single-point overload.
        for (int i = 0; i < points.Length; i++)
        {
            GameObject g = new GameObject("line");
            g.AddComponent<LineRenderer>();
            g.GetComponent<LineRenderer>().SetVertexCount(2);
            g.GetComponent<LineRenderer>().SetWidth(0.02f, 0.05f);
            g.GetComponent<LineRenderer>().material = new Material(lineMaterial);
            g.GetComponent<LineRenderer>().SetPosition(0, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 1, Camera.main.transform.position.z));
            g.GetComponent<LineRenderer>().SetPosition(1, points[i].point);
            g.AddComponent<Dissolver>();
            g.transform.parent = fieldHandler.transform;
        }
    }

    public FieldEventHandler fieldHandler;
    public Material lineMaterial;
    public Weapon[] weapons;
    public int currentWeapon;
    private RaycastHit _ZombieHealthCheckHit;
    public static Shooter instance;
}
