using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using log4net;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using TokenManager.Entities;
using TokenManager.Entitites;

namespace TokenManager.Pkcs11Service
{
    /// <summary>
    /// A connection to one token through a PKCS#11 module. GetInstance() keeps the program's own
    /// connection, to the first token found through the module that the PKCS11_MODULE setting names.
    /// </summary>
    public class TokenConnector
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(TokenConnector));
        private static readonly Pkcs11InteropFactories _factories = new Pkcs11InteropFactories();
        private static readonly object _lock = new object();
        private static TokenConnector _instance;

        /// <summary>
        /// Each module is loaded once per process: connectors to the same module share it, so one
        /// connector going away does not finalize the module under another.
        /// </summary>
        private static readonly Dictionary<string, IPkcs11Library> _libraries = new Dictionary<string, IPkcs11Library>();

        private readonly IPkcs11Library _library;
        private readonly ISlot _slot;
        private readonly string _provider;
        private readonly int _slotIndex;

        private TokenConnector(IPkcs11Library library, ISlot slot, string provider, int slotIndex)
        {
            _library = library;
            _slot = slot;
            _provider = provider;
            _slotIndex = slotIndex;
        }

        public static TokenConnector GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = _connect(ConfigurationManager.AppSettings["PKCS11_MODULE"], null);
                }
                return _instance;
            }
        }

        /// <summary>
        /// A connection of its own to the given module and slot (an index into all its slots).
        /// </summary>
        public static TokenConnector GetInstance(Token token)
        {
            return _connect(token.Provider, token.SlotIndex);
        }

        /// <summary>
        /// Null when the module can't be loaded or has no such slot. Without a slot index the
        /// first slot holding an initialized token is taken.
        /// </summary>
        private static TokenConnector _connect(string provider, int? slotIndex)
        {
            try
            {
                IPkcs11Library library;
                lock (_lock)
                {
                    if (!_libraries.TryGetValue(provider, out library))
                    {
                        library = _factories.Pkcs11LibraryFactory.LoadPkcs11Library(_factories, provider, AppType.MultiThreaded);
                        _libraries.Add(provider, library);
                    }
                }
                List<ISlot> slots = library.GetSlotList(SlotsType.WithOrWithoutTokenPresent);
                int index = slotIndex ?? slots.FindIndex(s => s.GetSlotInfo().SlotFlags.TokenPresent
                                                          && s.GetTokenInfo().TokenFlags.TokenInitialized);
                if (index >= 0 && index < slots.Count)
                {
                    return new TokenConnector(library, slots[index], provider, index);
                }
                _log.Warn("No token found through " + provider);
            }
            catch (Exception e)
            {
                _log.Error("Cannot connect PKCS#11 module " + provider, e);
            }
            return null;
        }

        /// <summary>
        /// Null when the slot holds no token now.
        /// </summary>
        public Token GetTokenInfo()
        {
            try
            {
                ITokenInfo info = _slot.GetTokenInfo();
                return new Token
                {
                    Name = info.Label.Trim(),
                    Provider = _provider,
                    IsLocked = info.TokenFlags.UserPinLocked,
                    MinPinLength = (int)info.MinPinLen,
                    SlotIndex = _slotIndex
                };
            }
            catch (Exception e)
            {
                _log.Error(e);
                return null;
            }
        }

        public TokenHardwareInfo GetHardwareInfo()
        {
            ITokenInfo info = _slot.GetTokenInfo();
            return new TokenHardwareInfo
            {
                TokenName = _slot.GetSlotInfo().SlotDescription.Trim(),
                Label = info.Label.Trim(),
                Manufactor = info.ManufacturerId.Trim(),
                Model = info.Model.Trim(),
                HardwareVersion = info.HardwareVersion,
                SerialNumber = info.SerialNumber.Trim(),
                PrivateMemFree = info.FreePrivateMemory.ToString(),
                PublicMemFree = info.FreePublicMemory.ToString()
            };
        }

        /// <summary>
        /// A read-write session logged in as the user; the caller disposes it. When a session left
        /// open is still logged in, the user is logged out and in again, so the PIN is still checked.
        /// </summary>
        public ISession OpenUserSession(string pin)
        {
            ISession session = _slot.OpenSession(SessionType.ReadWrite);
            try
            {
                try
                {
                    session.Login(CKU.CKU_USER, pin);
                }
                catch (Pkcs11Exception e) when (e.RV == CKR.CKR_USER_ALREADY_LOGGED_IN)
                {
                    session.Logout();
                    session.Login(CKU.CKU_USER, pin);
                }
                return session;
            }
            catch (Exception)
            {
                session.Dispose();
                throw;
            }
        }

        internal ISession OpenSession(bool readWrite)
        {
            return _slot.OpenSession(readWrite ? SessionType.ReadWrite : SessionType.ReadOnly);
        }

        public static bool IsLocked()
        {
            Token token = GetInstance()?.GetTokenInfo();
            return token != null && token.IsLocked;
        }

        /// <summary>
        /// True when the program's token is no longer in its slot (or was never connected).
        /// </summary>
        public static bool IsTokenUnplugged()
        {
            lock (_lock)
            {
                try
                {
                    return _instance == null || !_instance._slot.GetSlotInfo().SlotFlags.TokenPresent
                        || !_instance._slot.GetTokenInfo().TokenFlags.TokenInitialized;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Drops the program's connection and unloads its module; the next GetInstance() loads it
        /// and looks for the token again.
        /// </summary>
        public static void DisconnectToken()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    return;
                }
                _libraries.Remove(_instance._provider);
                try
                {
                    _instance._library.Dispose();
                }
                catch (Exception e)
                {
                    _log.Error(e);
                }
                _instance = null;
            }
        }

        /// <summary>
        /// The token's shortest allowed user PIN; with reload the token is looked for again first.
        /// </summary>
        public static int GetMinUserPINLength(bool reload)
        {
            if (reload)
            {
                DisconnectToken();
            }
            return GetInstance().GetTokenInfo().MinPinLength;
        }
    }
}
