public static class FenrizaScenes { public static void Register () { } }
