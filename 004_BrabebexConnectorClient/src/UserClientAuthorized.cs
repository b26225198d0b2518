/*
 * Implements the signed-in user's client. IsLoggedIn is true, and IsSame compares IDs. It
 * overrides four operations that the base class rejects with UnauthorizedAccessException: avatar
 * upload, profile update, chat creation and bit posting. Each of these goes through IRestApi.
 * Blocking, unblocking and reporting throw InvalidOperationException here instead.
 */
using System;
using System.Collections.Generic;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
    internal class UserClientAuthorized : UserClientNonAuthorized
    {
        public UserClientAuthorized(IRestApi api, Brabebex.Connector.Client.Model.User model, List<Brabebex.Connector.Client.Model.User> blockedUsers, IAvatarsFactory avatarsFactory, IChatsFactory chatsFactory) : base(api, model, blockedUsers, avatarsFactory, chatsFactory) { }

        internal override bool IsLoggedIn { get { return true; } }

        /// <summary>
        /// Two models match when their ID strings are equal; no other field is compared.
        /// </summary>
        internal override bool IsSame(Brabebex.Connector.Client.Model.User user) { return _model.ID == user.ID; }

        public override Avatar CreateNewAvatar(byte[] avatar, bool setAsCurrent = false)
        {
            var avatarModel = _api.PostAvatar(_model, avatar, setAsCurrent);
            // The cached model's Avatar is replaced only when setAsCurrent is true, so the Avatar
            // property then returns the new image without another request.
            if (setAsCurrent)
                _model.Avatar = avatarModel;
            var avatarClient = _avatarsFactory.CreateAvatar(avatarModel, _model).AsDefault(setAsCurrent);
            QueryAvatars();
            return avatarClient;
        }

        public override void UpdateProfile(Brabebex.Connector.Profile profile)
        { 
            // Builds a new model that holds only the ID and the editable fields. BirthDate is
            // stored as DateTime ticks, and null stays null. The Profile getter rebuilds the date
            // with new DateTime(ticks), so the value survives the round trip.
            var user = new Brabebex.Connector.Client.Model.User
                {
                    ID = _model.ID,
                    AboutMe = profile.AboutMe,
                    EMail = profile.EMail,
                    Name = profile.Name,
                    Phone = profile.Phone,
                    Orientation = profile.Orientation.Serialize(),
                    Gender = profile.Gender.Serialize(),
                    RelationshipStatus = profile.RelationshipStatus.Serialize(),
                    BirthDate = profile.BirthDate == null ? default(long?) : profile.BirthDate.Value.Ticks    
            };


            _api.SetUserProfile(user);

            // The cached model is updated only after SetUserProfile returns, so if the call
            // throws, the local copy keeps its old values.
            _model.AboutMe = user.AboutMe;
            _model.EMail = user.EMail;
            _model.Name = user.Name;
            _model.Phone = user.Phone;
            _model.Orientation = user.Orientation;
            _model.Gender = user.Gender;
            _model.RelationshipStatus = user.RelationshipStatus;
            _model.BirthDate = user.BirthDate;
        }

        internal override Brabebex.Connector.Client.Model.Bit CreateBit(Brabebex.Connector.Client.Model.Channel channel, byte[] audio, TimeSpan duration)
        {
            Brabebex.Connector.Client.Model.Avatar avatarModel;
            try
            {
                // Any failure to read the current avatar is swallowed, and the audio is still
                // posted with a null avatar.
                avatarModel = _api.GetUserCurrentAvatar(_model);
            }
            catch (Exception)
            {
                avatarModel = null;
            }
            return _api.PostAudio(channel, avatarModel, audio, duration);
        }

        internal override Chat CreateChat(string name, Chat.Type chatType, string ownerId, string subscriberId)
        {
            return _chatsFactory.CreateChat(_api.PostChat(name, chatType, ownerId, subscriberId));
        }

        /// <summary>
        /// Throws InvalidOperationException every time, unlike the base class, which calls the API.
        /// </summary>
        public override void BlockUser()
        {
            throw new InvalidOperationException();
        }

        public override void UnblockUser()
        {
            throw new InvalidOperationException();
        }

        public override void Report(TypeReport typeReport)
        {
            throw new InvalidOperationException();
        }
    }
}
