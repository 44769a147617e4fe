/*
 * Aims and fires the player's weapon. While HandleAimingInput holds aiming on, Update turns the
 * arm toward the cursor and shows the aiming line. Shoot spends one bullet per call, updating the
 * UI bar and the shared task count. Start sets ammo from the difficulty, or in task mode keeps the
 * count carried over from earlier task levels. For the grenade thrower, aiming also rescales the
 * aiming line, whose length Grenade reads as throw power.
 */
using UnityEngine;

public class PlayerAim : MonoBehaviour
{
    [Header("Arm properties")]
    [SerializeField] Transform rightArm;
    [SerializeField] float rotationSpeed = 0.2f;
    [Header("Gun properties")]
    [SerializeField] Transform firePoint;
    [SerializeField] GameObject lineRenederer;
    [SerializeField] GameObject bulletPrefab;

    bool isAiming;
    Camera mainCamera;
    /// <summary>
    /// Replaced in Start; e.g. difficulty 2 gives 5 bullets.
    /// </summary>
    int bullets = 5;
    UIBulletBar bulletBar;

    void Awake()
    {
        mainCamera = Camera.main;
        bulletBar = FindObjectOfType<UIBulletBar>();
    }

    void Start()
    {
        if (SC_Global.gameModel == SC_Global.GameModel.Task)
		{ 
            // Only task level 1 resets ammo and stores it in SC_Global; later task levels reuse
            // what was left, so bullets spent earlier stay spent.
            if (SC_Global.taskLevel == 1)
			{
                bullets = GameManager.instance.dificulty + 3;
                SC_Global.taskBulletNum = bullets;
            }
            else {
                Debug.Log("子弹数量不变");
                bullets = SC_Global.taskBulletNum;
            }
		}
        else
		{
            bullets = GameManager.instance.dificulty + 3;
        }
        bulletBar.UpdateBulletBar(bullets);
    }
    void Update()
    {
        if (isAiming)
        {
            RotateToTarget();
            DrawAimingLine(true);
        }
        else
        {
            DrawAimingLine(false);
        }
    }

    void RotateToTarget()
    {
        Vector3 directionMouse = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        directionMouse.z = 0;
        Vector3 directionPlayer = rightArm.position;

        directionMouse.x -= directionPlayer.x;
        directionMouse.y -= directionPlayer.y;

        float angle = Mathf.Atan2(directionMouse.y, directionMouse.x) * Mathf.Rad2Deg;
        // Lerp with rotationSpeed 0.2 covers a fifth of the remaining angle each frame, so the arm
        // eases toward the cursor instead of snapping.
        rightArm.rotation = Quaternion.Lerp(rightArm.rotation, Quaternion.Euler(new Vector3(0, 0, angle)), rotationSpeed);
        //如果发射器为扔手雷，则根据鼠标位置设置线长
        if (transform.parent.name == "EsentialsGrenade")
        {
            // Tests run top down and the first match wins, so a high cursor sets length by height
            // alone. E.g. an offset of (1, 7.2) fails the first four tests and gives 1. Lower
            // cursors also let horizontal distance lengthen the line.
            if (directionMouse.y > 10f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(1.8f, 0, 1));
            }
            else if (directionMouse.y > 9f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(1.6f, 0, 1));
            }
            else if (directionMouse.y > 8f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(1.4f, 0, 1));
            }
            else if (directionMouse.y > 7.5 || directionMouse.x > 6f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(1.2f, 0, 1));
            }
            else if (directionMouse.y > 7 || directionMouse.x > 5f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(1f, 0, 1));
            }
            else if (directionMouse.y > 6 || directionMouse.x > 4f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0.8f, 0, 1));
            }
            else if (directionMouse.y > 5 || directionMouse.x > 3f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0.6f, 0, 1));
            }
            else if (directionMouse.y > 3 || directionMouse.x > 2f)
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0.2f, 0, 1));
            }
            else
            {
                lineRenederer.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0.1f, 0, 1));
            }
        }
    }

    void DrawAimingLine(bool value)
    {
        lineRenederer.SetActive(value);
    }

    public void Shoot()
    {
        // Firing with no bullets left calls PlayerLost instead of spawning anything.
        if (bullets > 0)
        {
            Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
            bullets--;
            SC_Global.taskBulletNum = bullets;
            bulletBar.RemoveBullet();
        }
        else
        {
            GameManager.instance.PlayerLost();
        }
    }

    public void HandleAimingInput(bool value)
    {
        isAiming = value;
    }
}
