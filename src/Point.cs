using FrozenFramework.ReusableObject;
using UnityEngine;

/// <summary>
/// The floating score of a hit: it drifts along its direction for a second, then hides and is free
/// to be used again.
/// </summary>
public class Point : MonoBehaviour, IReusableObject<ReusableObjectType>
{
    private const float LifeTime = 1f;
    private const float Speed = 1f;

    private Vector3 _direction;
    private float _life;

    public ReusableObjectType Type
    {
        get { return ReusableObjectType.Point; }
    }

    public bool IsFree
    {
        get { return !gameObject.active; }
    }

    public void Reset(int value, Vector3 position, Vector3 direction)
    {
        GetComponent<SpriteText>().Text = "+" + value;
        transform.position = position;
        _direction = direction;
    }

    public void Activate()
    {
        _life = LifeTime;
        gameObject.SetActiveRecursively(true);
    }

    private void Update()
    {
        transform.position += _direction * (Speed * Time.deltaTime);
        _life -= Time.deltaTime;
        if (_life <= 0)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
