using UnityEngine;

/// <summary>
/// The 2D panel of one vehicle, with its own timer, speed and seat labels.
/// </summary>
public class CarItem : MonoBehaviour
{
    public UILabel timeLabel;
    public UILabel speedLabel;
    public UILabel seatsLabel;

    public UILabel GetTimeLabel()
    {
        return timeLabel;
    }

    public UILabel GetSpeedLabel()
    {
        return speedLabel;
    }

    public void UpdateSeats(int seats, GameObject carModel)
    {
        seatsLabel.text = carModel.name + ": " + seats;
    }
}
