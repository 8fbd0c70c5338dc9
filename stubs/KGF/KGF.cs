// Stand-in for the KGF map system: the minimap's settings that the game points at the driven
// vehicle, and the map icons with the objects that represent them.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour {
	public KGFDataModuleMinimap itsDataModuleMinimap = new KGFDataModuleMinimap ();

	public class KGFDataModuleMinimap {
		public KGFGlobalSettings itsGlobalSettings = new KGFGlobalSettings ();
	}

	public class KGFGlobalSettings {
		public GameObject itsTarget;
		public float itsStaticNorth;
	}
}

public class KGFMapIcon : MonoBehaviour {
	public KGFDataMapIcon itsDataMapIcon = new KGFDataMapIcon ();

	public class KGFDataMapIcon {
		public GameObject itsRepresentation;
	}
}

public class KGFMessageList {
}
