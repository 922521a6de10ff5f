public struct kSize {
	public float width;
	public float height;
}
