/*
 * Shows the shots left in a level as a row of icons under this object, and takes stars away as
 * shots are used. UpdateBulletBar appends icons; outside Task mode the first
 * GameManager.instance.dificulty of them are golden. RemoveBullet destroys the leftmost icon and
 * lowers GameManager.instance.stars.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBulletBar : MonoBehaviour
{
    private List<GameObject> bullets = new List<GameObject>();
    [SerializeField]
    private GameObject bulletUIPrefab;

    [SerializeField]
    private GameObject goldenBulletUIPrefab;

    public void UpdateBulletBar(int bulletsLeft)
    {
        if(SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            // Icons are added to the existing list, so a second call adds a second row of icons
            // instead of replacing the first.
            for (int i = 0; i < bulletsLeft; ++i)
            {
                GameObject bullet = Instantiate(bulletUIPrefab);
                bullet.transform.SetParent(this.transform);
                bullets.Add(bullet);
            }
        }
        else
        {
            for (int i = 0; i < GameManager.instance.dificulty; ++i)
            {
                GameObject bullet = Instantiate(goldenBulletUIPrefab);
                bullet.transform.SetParent(this.transform);
                bullets.Add(bullet);
            }

            for (int i = GameManager.instance.dificulty; i < bulletsLeft; ++i)
            {
                GameObject bullet = Instantiate(bulletUIPrefab);
                bullet.transform.SetParent(this.transform);
                bullets.Add(bullet);
            }
        }

    }
    public void RemoveBullet()
    {
        if(SC_Global.gameModel == SC_Global.GameModel.Task)
        {
            // In Task mode the penalty follows SC_Global.taskBulletNum, not the icon: 2 costs 1
            // star, 1 costs 2 and 0 costs 3; other values cost nothing.
            switch (SC_Global.taskBulletNum)
            {
                case 2:
                    GameManager.instance.stars -= 1;
                    break;
                case 1:
                    GameManager.instance.stars -= 2;
                    break;
                case 0:
                    GameManager.instance.stars -= 3;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Golden icons, found by "gold" in the instance name, cost no star; a normal icon
            // costs one star only while stars is above 0.
            if (!bullets[0].name.Contains("gold") && GameManager.instance.stars > 0)
                GameManager.instance.stars -= 1;

        }

        // Index 0 holds the first icon added, so the golden icons are used up before the normal
        // ones.
        Destroy(bullets[0]);
        bullets.RemoveAt(0);
    }
}
