/*
 * Plain data records describing installable modules: each carries a name, a description and an
 * untyped file list, and shopping-cart modules also name a webservice installer.
 */
using System.Collections;

namespace CourierModuleInstaller.Logic {
    public class Structures {
        public struct moduleFile {
            public string name;
            public string downloadLocation;
        }

        public struct shoppingcartModule {
            public string name;
            public string description;
            public ArrayList files;
            public string webserviceInstaller;
        }

        public struct accountingModule {
            public string name;
            public string description;
            public ArrayList files;
        }
    }
}
