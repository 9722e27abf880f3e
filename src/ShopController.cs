using System.Collections;
using UnityEngine;

/// <summary>
/// Ball shop: an owned ball is selected at once; any other is bought after the confirm panel, when
/// the coins reach its price, then kept as owned and selected. Ball 0 is the starting ball.
/// </summary>
public class ShopController : MonoBehaviour
{
    public static ShopController instance;

    public GameObject BallShopBack;
    [SerializeField] GameObject confirmPurchasePanel;
    [SerializeField] GameObject errorMsg;
    /// <summary>One entry per ball, in BallNumber order.</summary>
    [SerializeField] BallShopController[] balls;

    BallShopController chosenBall;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (BallShopController ball in balls)
        {
            ball.BallPriceText.text = IsOwned(ball) ? "Owned" : "" + ball.BallPrice;
        }
    }

    public void SelectBall(int ballNumber)
    {
        SoundController.instance.buttonClick.Play();
        chosenBall = balls[ballNumber];
        if (IsOwned(chosenBall))
        {
            GameController.instance.SetSelectedBall(chosenBall.BallNumber);
        }
        else
        {
            BallShopBack.SetActive(true);
            confirmPurchasePanel.SetActive(true);
        }
    }

    public void ConfirmPurchase()
    {
        BallShopBack.SetActive(false);
        confirmPurchasePanel.SetActive(false);
        int coins = GameController.instance.GetPlayCoin();
        if (coins >= chosenBall.BallPrice)
        {
            GameController.instance.SetPlayCoin(coins - chosenBall.BallPrice);
            SoundController.instance.ballPurchase.Play();
            PlayerPrefs.SetInt("Ball " + chosenBall.BallNumber, 1);
            chosenBall.BallPriceText.text = "Owned";
            GameController.instance.SetSelectedBall(chosenBall.BallNumber);
        }
        else
        {
            // Short of coins: the message hides again two seconds later, as in the world shop.
            errorMsg.SetActive(true);
            StartCoroutine(WaitForDisableErrorMsg());
        }
    }

    bool IsOwned(BallShopController ball)
    {
        return ball.BallNumber == 0 || PlayerPrefs.GetInt("Ball " + ball.BallNumber) == 1;
    }

    IEnumerator WaitForDisableErrorMsg()
    {
        yield return new WaitForSeconds(2f);
        errorMsg.SetActive(false);
    }
}
