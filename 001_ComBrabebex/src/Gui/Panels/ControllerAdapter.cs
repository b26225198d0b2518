/*
 * Carries what a panel is asked to show: a chat, a user, a chat with a user, a bit, a contact list
 * or a user id. Each constructor fills only its own fields, so every other property returns null.
 * PanelItem pairs such an adapter with a PanelId. PanelsController keeps these pairs in its panel
 * list and its back stack, so a panel that is left and later restored gets the same adapter back.
 */
using System;
using System.Collections.Generic;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels { 
    public class ControllerAdapter : Java.Lang.Object, IControllerAdapter {
        global::Brabebex.Connector.Chat chat;
        global::Brabebex.Connector.User user;
        global::Brabebex.Connector.Bit bit;
        List<Contact> contacts;


        public ControllerAdapter(global::Brabebex.Connector.Chat chat) {
            this.chat = chat;
        }

        public ControllerAdapter(global::Brabebex.Connector.User user) {
            this.user = user;
        }

        public ControllerAdapter(global::Brabebex.Connector.Chat chat, global::Brabebex.Connector.User user) {
            this.chat = chat;
            this.user = user;
        }

        public ControllerAdapter(global::Brabebex.Connector.Bit bit) {
            this.bit = bit;
        }

        public ControllerAdapter(List<Contact> contacts) {
            this.contacts = contacts;
        }

        string userId;

        public ControllerAdapter(string userId) {
            this.userId = userId;
        }

        public global::Brabebex.Connector.Chat Chat {
            get {
                return chat;
            }
        }

        public global::Brabebex.Connector.User User {
            get {
                return user;
            }
        }

        public global::Brabebex.Connector.Bit Bit {
            get {
                return bit;
            }
        }

        public List<Contact> Contacts {
            get {
                return contacts;
            }
        }

        public string UserId {
            get {
                return userId;
            }
        }
            
        /// <summary>
        /// Afterwards UserId returns null, leaving User as the only identity this adapter carries.
        /// </summary>
        public void UpdateUser(global::Brabebex.Connector.User user) {
            this.user = user;
            userId = null;
        }
    }

    /// <summary>
    /// Its adapter may be null, as it is for panels opened from the sliding menu.
    /// </summary>
    class PanelItem : Java.Lang.Object {
        PanelId panelId;
        IControllerAdapter adapter;

        public PanelItem(PanelId panelId, IControllerAdapter adapter) {
            this.panelId = panelId;
            this.adapter = adapter;
        }

        public PanelId PanelId {
            get {
                return panelId;
            }
        }

        public IControllerAdapter ControllerAdapter {
            get {
                return adapter;
            }
        }

    }
}
