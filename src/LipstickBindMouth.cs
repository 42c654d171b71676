/*
 * Each frame, copies a bone-driven sprite mesh's vertices and triangles onto this object's mesh,
 * so the painter's render texture follows the animated mouth shape. UVs are built once from the
 * sprite mesh and the painter's source texture size, cached, and then reassigned each frame.
 */
using UnityEngine;
using System.Collections;
using Bone2D;

public class LipstickBindMouth : MonoBehaviour
{

	public SpriteMesh sm;

	MeshFilter m_MeshFilter;
	RenderTexturePainter m_Painter;

	bool m_IsInitUV = false;
	Vector2[] m_UVs;

	IEnumerator Start()
	{
		m_Painter = GetComponent<RenderTexturePainter>();

		yield return new WaitForEndOfFrame();


		if(m_MeshFilter && m_Painter && m_Painter.sourceTexture && m_MeshFilter.mesh != null)
		{
			m_MeshFilter.sharedMesh.vertices = sm.mesh.vertices;
			m_MeshFilter.sharedMesh.triangles = sm.mesh.triangles;
		}
	}

	void LateUpdate()
	{
		// The MeshFilter is looked up lazily, on the first LateUpdate that finds it missing.
		if (m_MeshFilter == null)
		{
			m_MeshFilter = GetComponent<MeshFilter>();
		}

		if (m_MeshFilter && m_Painter && m_Painter.sourceTexture && m_MeshFilter.mesh != null && sm && sm.mesh != null)
		{
			m_MeshFilter.sharedMesh.vertices = sm.mesh.vertices;
			m_MeshFilter.sharedMesh.triangles = sm.mesh.triangles;
			// UV初始化
			if (m_UVs == null)
			{
				float w = m_Painter.sourceTexture.width;
				float h = m_Painter.sourceTexture.height;

				m_UVs = new Vector2[sm.uvs.Length];
				for (int i = 0; i < sm.uvs.Length; i++)
				{
					Vector2 uv = sm.uvs[i];
					// Each UV is scaled to pixels of the source texture and divided back, with a
					// vertical offset of height minus height, which is zero. On a 512×256 texture,
					// uv (0.5, 0.25) becomes (256, 64), then (0.5, 0.25) again.
					Vector2 v = new Vector2(0f, h - m_Painter.sourceTexture.height) + new Vector2(w * uv.x, h * uv.y);
					uv.x = v.x / w;
					uv.y = v.y / h;
					m_UVs[i] = uv;
				}
			}

			m_MeshFilter.sharedMesh.uv = m_UVs;
		}
	}
}
