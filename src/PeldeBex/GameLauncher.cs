/*
 * Unity entry point. Once the asset manager is initialised, it sets the asset net path from
 * netPath, starts the database and the UI router with the default panel, then creates and starts a
 * LoginController. That controller's Update runs every frame until quitting ends and disposes it.
 */
using Summoner;
using Summoner.UI;
using UnityEngine;

namespace PeldeBex
{
    public class GameLauncher : MonoBehaviour
    {
        [HideInInspector]
        public Transform parent = null;

        [HideInInspector]
        public string defaultPanel = "";

        private BaseController _controller;

        public string netPath = "192.168.10.137";

        private void Start()
        {
            // Without a parent transform, nothing is initialised and no controller is created.
            if (parent != null)
            {
                AssetManager.Init(() =>
                {
                    AssetPath.NetPath = netPath;

                    Summoner.DB.DBMgr.Instance.Init();
                    UIRouter.Instance.InitPanel(parent, null, defaultPanel);

                    _controller = new LoginController();
                    _controller.Start();
                });
            }
        }

        private void Update()
        {
            // _controller is set in Start once the first panel is open; it stays null without a
            // parent.
            if (_controller != null)
            {
                _controller.Update();
            }
        }

        private void OnApplicationQuit()
        {
            Summoner.DB.DBMgr.Instance.Dispose();

            if (_controller != null)
            {
                _controller.End();
                _controller.Dispose();
            }
        }
    }
}
