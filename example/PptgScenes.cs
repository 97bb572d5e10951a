public static class PptgScenes { public static void Register () { } }
