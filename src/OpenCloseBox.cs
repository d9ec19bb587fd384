using UnityEngine;

public class OpenCloseBox : OpenCloseShelf
{
    protected override void Start()
    {
        base.Start();
        // The isOpened field is read rather than the isOpen argument. Random.Range(1, 4) chooses
        // openBox1 to openBox3; the close sound is ChangeState's own.
        onOpenCloseShelf += (isOpen) =>
        {
            if (isOpened)
            {
                MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "openBox" + Random.Range(1, 4)), true, false);
            }
        };
    }
}
