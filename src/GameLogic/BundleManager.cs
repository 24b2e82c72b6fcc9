/*
 * Starts one WWW download per VersionBundle and uses a polling coroutine to report when a whole
 * set has finished or any bundle in it has failed. Loads reuses a BundleLoader already kept in
 * _loaders under the bundle's id unless that loader failed, so a bundle asked for twice downloads
 * once and a failed one is tried again. All coroutines run on Engine.instance. Each frame, _Wait
 * scans the set's loaders: an error ends it at once, and otherwise it ends when every loader is
 * complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// 加载 VersionBundleConfig 中的资源包,记录每个包的进度
    /// </summary>
    public class BundleManager
    {
        public static readonly BundleManager instance = new BundleManager();

        private Dictionary<string, BundleLoader> _loaders = new Dictionary<string, BundleLoader>();

        /// <summary>
        /// Loads every bundle at once on Engine's coroutine host; onComplete when all are loaded,
        /// onError once at the first failure.
        /// </summary>
        public void Loads(List<VersionBundle> bundles, Action onComplete, Action onError)
        {
            List<BundleLoader> loaders = new List<BundleLoader>();
            foreach (VersionBundle bundle in bundles)
            {
                BundleLoader loader;
                // A loader that is still downloading is shared too, so two overlapping calls wait
                // on the same download.
                if (!_loaders.TryGetValue(bundle.id, out loader) || loader.error != null)
                {
                    loader = new BundleLoader(bundle);
                    _loaders[bundle.id] = loader;
                    Engine.instance.StartCoroutine(loader.Load());
                }
                loaders.Add(loader);
            }
            // With an empty list, _Wait finds done true on its first pass and calls onComplete at
            // once.
            Engine.instance.StartCoroutine(_Wait(loaders, onComplete, onError));
        }

        public Dictionary<string, BundleLoader> GetAllBundleLoader()
        {
            return _loaders;
        }

        private IEnumerator _Wait(List<BundleLoader> loaders, Action onComplete, Action onError)
        {
            while (true)
            {
                bool done = true;
                foreach (BundleLoader loader in loaders)
                {
                    if (loader.error != null)
                    {
                        Logger.LogError(loader.versionBundle.url + " : " + loader.error);
                        if (onError != null)
                            onError();
                        yield break;
                    }
                    // isLoadComplete stays false while a download runs, so done stays true only if
                    // every loader has finished.
                    done &= loader.isLoadComplete;
                }
                if (done)
                    break;
                yield return null;
            }
            if (onComplete != null)
                onComplete();
        }
    }

    /// <summary>
    /// 一个资源包的下载
    /// </summary>
    public class BundleLoader
    {
        public VersionBundle versionBundle;
        public bool isLoadComplete;
        public string error;
        private WWW _www;

        public BundleLoader(VersionBundle bundle)
        {
            versionBundle = bundle;
        }

        public IEnumerator Load()
        {
            _www = new WWW(versionBundle.url);
            yield return _www;
            if (string.IsNullOrEmpty(_www.error))
            {
                isLoadComplete = true;
            }
            else
            {
                error = _www.error;
            }
        }

        public float GetProgress()
        {
            if (isLoadComplete)
                return 1f;
            // Until Load has run its first step there is no WWW yet, so progress reads 0.
            return _www != null ? _www.progress : 0f;
        }
    }
}
