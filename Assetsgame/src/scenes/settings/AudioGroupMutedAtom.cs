/*
 * Boolean atom that tracks whether one named audio group is muted: its getter asks Audio directly,
 * and while active it listens to groupMutedChanged and copies the new state for its own group
 * only.
 */
using DraneTro.Async;
using DraneTro.Audio;

namespace Assets.game.scenes.settings
{
    internal sealed class AudioGroupMutedAtom : Atom<bool>
    {
        public AudioGroupMutedAtom(string name) : base(() => { return Audio.isGroupMuted(name); }, null)
        {
            this.groupName = name;
        }

        public string groupName { get; private set; }

        protected override void OnActive()
        {
            Audio.groupMutedChanged += OnAudioGroupMutedChanged;
        }

        protected override void OnInactive()
        {
            Audio.groupMutedChanged -= OnAudioGroupMutedChanged;
        }

        private void OnAudioGroupMutedChanged(string name, bool muted)
        {
            if (name != this.groupName)
                return;

            this.value = muted;
        }
    }
}
