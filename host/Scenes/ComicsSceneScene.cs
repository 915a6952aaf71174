// Builder of the ComicsScene scene: the comics manager with the pages of every comics (blank
// placeholders that a tap turns).
using System;
using System.Collections.Generic;
using Com.Comics;
using UnityEngine;
using static Host.Build;

namespace Host.Scenes
{
    public static class ComicsSceneScene
    {
        private const int PagesPerComics = 2;

        public static void Register()
        {
            Engine.RegisterScene("ComicsScene", Create);
        }

        private static void Create()
        {
            Camera();
            var go = Obj("Comics");
            var comics = new List<ComicsPages>();
            foreach (ComicsType type in Enum.GetValues(typeof(ComicsType)))
            {
                var pages = new ComicsPages { Comics = type };
                for (int i = 0; i < PagesPerComics; i++)
                {
                    var page = Sprite(type + "Page" + i, go.transform).gameObject;
                    Collider(page, 19.2f, 10.8f);
                    pages.Pages.Add(page);
                }
                comics.Add(pages);
            }
            Add<ComicsSceneManager>(go, ("_comics", comics));
        }
    }
}
