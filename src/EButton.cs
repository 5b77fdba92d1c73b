/// <summary>Index into CommonElements.m_texBtnEmpty: the button background textures.</summary>
public enum EButton
{
	ColourRedActive
}
