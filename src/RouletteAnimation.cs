using UnityEngine;
using System.Collections;

/// <summary>
/// The wheel: one sector per RouletteResultType, in the enum's order. Spin turns it a few full
/// turns and stops on the drawn sector, then hands over to RouletteMain.ShowResult once.
/// </summary>
public class RouletteAnimation : MonoBehaviour
{
    public static float SPIN_DURATION = 3f;
    public static int FULL_TURNS = 3;

    public bool isSpinning;
    public float currentAngle;

    public void Spin(RouletteResultType resultType)
    {
        isSpinning = true;
        StartCoroutine(SpinCoroutine(resultType));
    }

    IEnumerator SpinCoroutine(RouletteResultType resultType)
    {
        float sectorAngle = 360f / System.Enum.GetValues(typeof(RouletteResultType)).Length;
        float startAngle = currentAngle % 360f;
        float targetAngle = 360f * FULL_TURNS + (int)resultType * sectorAngle;
        float elapsed = 0;
        while (elapsed < SPIN_DURATION)
        {
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / SPIN_DURATION);
            // Eases out: fast at first, slowing down on the sector.
            setAngle(Mathf.Lerp(startAngle, targetAngle, 1 - (1 - t) * (1 - t)));
            yield return null;
        }
        setAngle(targetAngle);
        isSpinning = false;
        Debug.Log("spin stopped on " + resultType);
        PlayerModel.Instance.rouletteScene.ShowResult();
    }

    void setAngle(float angle)
    {
        currentAngle = angle;
        transform.localRotation = Quaternion.Euler(0, 0, -angle);
    }
}
