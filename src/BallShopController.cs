/*
 * Inspector-set data for one shop ball: its number, price, label, object and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallShopController : MonoBehaviour
{
    public int BallNumber;
    public int BallPrice;
    public Text BallPriceText;
    public GameObject Ball;
    public Button PriceButton;
}
