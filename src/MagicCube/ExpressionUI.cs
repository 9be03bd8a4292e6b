/*
 * Shows a randomly chosen laugh or cry face with its sound, then scales it away after duration
 * seconds. face holds the face on show, so the next Play call hides it first, and currentTime
 * counts down in Update.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MagicCube
{
    public class ExpressionUI : BaseUI
    {
        public GameObject[] laugh;
        public GameObject[] cry;

        public AudioClip[] laughSound;
        public AudioClip[] crySound;

        /// <summary>
        /// The last face shown; it is still set after the scale-out.
        /// </summary>
        GameObject face;

        float currentTime;
        [Header("Duration")]
        public float duration = 2.0f;
        // Use this for initialization
        void Start()
        {

        }

        public void PlayLaugh()
        {
            if (face != null)
            {
                face.SetActive(false);
            }
            // Random.Range with int arguments excludes the upper bound, so index runs from 0 to
            // laugh.Length - 1. The same index picks from laughSound, so that array needs at least
            // as many entries.
            int index = Random.Range(0, this.laugh.Length);
            face = this.laugh[index];
            face.SetActive(true);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(this.laugh[index], 0.5f);
            PersistentSingleton<SoundManager>.Instance.PlaySound(laughSound[index], Vector3.zero);
            currentTime = duration;
        }

        public void PlayCry()
        {
            if (face != null)
            {
                face.SetActive(false);
            }
            int index = Random.Range(0, this.cry.Length);
            face = this.cry[index];
            face.SetActive(true);
            PersistentSingleton<UIManager>.Instance.UIScaleTo(this.cry[index], 0.5f);
            PersistentSingleton<SoundManager>.Instance.PlaySound(crySound[index], Vector3.zero);
            currentTime = duration;
        }

        /// <summary>
        /// Deactivates every laugh and cry face so the panel opens without any face on show.
        /// </summary>
        public void open()
        {
            base.open();
            for (int i = 0; i < this.laugh.Length; i++)
            {
                this.laugh[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < this.cry.Length; i++)
            {
                this.cry[i].gameObject.SetActive(false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (currentTime > 0)
            {
                currentTime -= Time.deltaTime;
                // This runs only on the frame the countdown crosses zero. The face is scaled from
                // one to zero over 0.5 seconds and is not deactivated.
                if (currentTime <= 0)
                {
                    if(face!=null)
                        PersistentSingleton<UIManager>.Instance.UIScaleTo(face, Vector3.one, Vector3.zero, 0.5f);
                }
            }
        }
    }
}
