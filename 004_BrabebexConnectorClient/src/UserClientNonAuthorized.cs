/*
 * Presents a user model read-only. Profile and avatar reads come from the cached model or from
 * IRestApi, and block state is kept in a list supplied by the caller. Every write operation throws
 * UnauthorizedAccessException. UserClientAuthorized derives from it and overrides the write paths,
 * and UserClientProxy forwards calls to an instance of it. UpdateModel can replace the model, and
 * every property reads whichever model is current at the time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
    internal class UserClientNonAuthorized: UserClient
    {
        protected readonly IRestApi _api;
        /// <summary>
        /// Not readonly, because UpdateModel replaces it.
        /// </summary>
        protected Brabebex.Connector.Client.Model.User _model;
        protected readonly IAvatarsFactory _avatarsFactory;
        protected readonly IChatsFactory _chatsFactory;
        /// <summary>
        /// The reference is stored without copying, so BlockUser and UnblockUser change the
        /// caller's list. Any client built with the same instance sees the change through
        /// IsBlocked.
        /// </summary>
        protected readonly List<Brabebex.Connector.Client.Model.User> _blockedUsers;

        internal UserClientNonAuthorized(IRestApi api, Brabebex.Connector.Client.Model.User model, List<Brabebex.Connector.Client.Model.User> blockedUsers, IAvatarsFactory avatarsFactory, IChatsFactory chatsFactory)
        {
            _api = api;
            _model = model;
            _avatarsFactory = avatarsFactory;
            _chatsFactory = chatsFactory;
            _blockedUsers = blockedUsers;
        }

        internal Brabebex.Connector.Client.Model.User Model { get { return _model; } }

        internal override bool IsLoggedIn { get { return false; } }

        /// <summary>
        /// Matches by ID, not by reference, so a model replaced through UpdateModel still counts as
        /// blocked when its ID matches.
        /// </summary>
        public override bool IsBlocked { get { return _blockedUsers.FirstOrDefault(x => x.ID == _model.ID) != null; } }

        internal override bool IsSame(Brabebex.Connector.Client.Model.User user) { return false; }

        internal override void UpdateModel(Brabebex.Connector.Client.Model.User user) { _model = user; }

        public override Brabebex.Connector.Profile Profile
        {
            get
            {
                // Builds a new Profile on each read, converting the serialized fields and turning
                // BirthDate ticks back into a DateTime.
                return new Brabebex.Connector.Profile
                {
                    AboutMe = _model.AboutMe,
                    Domain = _model.Domain.DeserializeDomain(),
                    EMail = _model.EMail,
                    Login = _model.Login,
                    Name = _model.Name,
                    Phone = _model.Phone,
                    Orientation = _model.Orientation.DeserializeOrientation(),
                    Gender = _model.Gender.DeserializeGender(),
                    RelationshipStatus = _model.RelationshipStatus.DeserializeRelationshipStatus(),
                    BirthDate = _model.BirthDate.HasValue ? new DateTime(_model.BirthDate.Value) : default(DateTime?),
                    OnlineStatus = _model.OnlineStatus.DeserializeOnlineStatus(),
                };
            }
        }

        public override Avatar Avatar
        {
            get
            {
                if (_model.Avatar == null)
                    return null;
                // Always marked as default, because it is the avatar stored on the model.
                return _avatarsFactory.CreateAvatar(_model.Avatar, _model).AsDefault(true);
            }
        }

        public override int BitsCount { get { return _model.BitsCount; } }

        public override IEnumerable<Avatar> QueryAvatars()
        {
            try
            {
                // Marks as default the avatar whose ID equals the current avatar's ID. The Select
                // is lazy, so the factory runs only when the result is enumerated. A
                // RestApiException from either call in this block sends control to the catch,
                // which requests the list again and marks no avatar.
                var currentAvatar = _api.GetUserCurrentAvatar(_model);
                return _api.GetUserAvatars(_model).Select(avatar => _avatarsFactory.CreateAvatar(avatar, _model).AsDefault(avatar.ID == currentAvatar.ID));
            }
            catch (RestApiException)
            {
                return _api.GetUserAvatars(_model).Select(avatar => _avatarsFactory.CreateAvatar(avatar, _model).AsDefault(false));
            }
        }

        [Obsolete]
        public override Avatar QueryAvatar()
        {
            try
            {
                var currentAvatar = _api.GetUserCurrentAvatar(_model);
                return _avatarsFactory.CreateAvatar(currentAvatar, _model).AsDefault(true);
            }
            catch (RestApiException)
            {
                // Returns null when the current avatar can't be fetched.
                return null;
            }
        }

        public override void BlockUser()
        {
            // Returns early when already blocked, so a repeat call sends no request and adds no
            // duplicate entry.
            if (IsBlocked)
                return;
            _api.BlockUser(_model.ID);
            // Adds the current model; the API call runs first, so a throw leaves the list
            // unchanged.
            _blockedUsers.Add(_model);
        }

        public override void UnblockUser()
        {
            if (!IsBlocked)
                return;
            _api.UnblockUser(_model.ID);
            // Removes only the first entry with a matching ID.
            _blockedUsers.Remove(_blockedUsers.FirstOrDefault(x => x.ID == _model.ID));
        }

        public override void Report(TypeReport typeReport)
        {
            _api.ReportUser(_model.ID, typeReport);
        }

        /// <summary>
        /// Each write path throws UnauthorizedAccessException; UserClientAuthorized overrides some
        /// of them.
        /// </summary>
        public override Avatar CreateNewAvatar(byte[] avatar, bool setAsCurrent = false) { throw new UnauthorizedAccessException(); }

        public override void UpdateProfile(Brabebex.Connector.Profile profile) { throw new UnauthorizedAccessException(); }

        public override bool ChangePassword(string oldPassword, string newPassword) { throw new UnauthorizedAccessException(); }

        internal override Chat CreateChat(string name, Chat.Type chatType, string ownerId, string subscriberId) { throw new UnauthorizedAccessException(); }
        internal override void DeleteChat(Chat chat) { throw new UnauthorizedAccessException(); }
        internal override Brabebex.Connector.Client.Model.Bit CreateBit(Brabebex.Connector.Client.Model.Channel channel, byte[] audio, TimeSpan duration) { throw new UnauthorizedAccessException(); }

        /// <summary>
        /// Read from whichever model is current, so it changes after UpdateModel.
        /// </summary>
        internal override string ID { get { return _model.ID; } }
    }
}
