using UnityEngine;

/// <summary>
/// Карточка сообщения: анимация появления и закрытия (клип AttMoneyClose).
/// </summary>
public class AttMoney : MonoBehaviour
{
    public void PlayAnimOpen()
    {
        GetComponent<Animation>().Play("AttMoneyOpen");
    }

    public void PlayAnimClose()
    {
        GetComponent<Animation>().Play("AttMoneyClose");
    }
}
