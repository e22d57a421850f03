/*
 * Reports render statistics for a vehicle's hierarchy and recomputes them on every property
 * access, with no caching. Renderers, meshes, vertex counts and triangle counts skip objects whose
 * immediate parent is the vehicle's service transform, which leaves helper markers out. Deeper
 * descendants of that transform are still counted, and colliders and animations are not filtered
 * at all.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Vehicle2DModelStats {
	private Vehicle2D _vehicle;
	
	public Vehicle2DModelStats(Vehicle2D vehicle){
		_vehicle = vehicle;
	}

	public Collider[] colliders{
		get{
			Collider[] colliders = _vehicle.transform.GetComponentsInChildren<Collider>();
			return colliders;
		}
	}

	public Renderer[] renderers{
		get{
			Renderer[] renderers = _vehicle.transform.GetComponentsInChildren<Renderer>();
			List<Renderer> rendererList = new List<Renderer>();
			foreach(Renderer r in renderers){
				if(r.transform.parent == _vehicle.serviceTransfrom)
					continue;
				
				rendererList.Add(r);
			}
			
			return rendererList.ToArray();
		}
	}

	public Mesh[] meshes{
		get{
			MeshFilter[] meshes = _vehicle.transform.GetComponentsInChildren<MeshFilter>();
			List<MeshFilter> meshList = new List<MeshFilter>();
			foreach(MeshFilter m in meshes){
				if(m.transform.parent == _vehicle.serviceTransfrom)
					continue;
				
				meshList.Add(m);
			}

			// Deduplicated by shared mesh reference, so two wheels using one mesh give a single
			// entry.
			List<Mesh> sharedMeshList = new List<Mesh>();
			foreach(MeshFilter m in meshList){
				if(sharedMeshList.Contains(m.sharedMesh))
					continue;
				
				sharedMeshList.Add(m.sharedMesh);
			}

			return sharedMeshList.ToArray();
		}
	}

	public int verts{
		get{
			int verts = 0;
			MeshFilter[] meshes = _vehicle.transform.GetComponentsInChildren<MeshFilter>();
			foreach(MeshFilter m in meshes){
				if(m.transform.parent == _vehicle.serviceTransfrom)
					continue;
				
				// Counted per MeshFilter with no deduplication, so two wheels sharing a mesh add
				// its vertices twice.
				verts += m.sharedMesh.vertexCount;
			}

			return verts;
		}
	}

	public int tris{
		get{
			int tris = 0;
			MeshFilter[] meshes = _vehicle.transform.GetComponentsInChildren<MeshFilter>();
			foreach(MeshFilter m in meshes){
				if(m.transform.parent == _vehicle.serviceTransfrom)
					continue;
				
				// The triangles array holds three indices per triangle: a quad of two triangles
				// adds 2.
				tris += m.sharedMesh.triangles.Length / 3;
			}
			
			return tris;
		}
	}

	public Material[] materials{
		get{
			Renderer[] rendereres = renderers;
			List<Material> materialList = new List<Material>();
			// Only each renderer's first shared material is considered, and a material used by
			// several renderers appears once.
			foreach(Renderer r in rendereres){
				if(materialList.Contains(r.sharedMaterial))
					continue;
				
				materialList.Add(r.sharedMaterial);
			}
			
			return materialList.ToArray();
		}
	}

	public Animation[] animations{
		get{
			Animation[] animations = _vehicle.transform.GetComponentsInChildren<Animation>();
			return animations;
		}
	}

	public Texture[] textures{
		get{
			Renderer[] rendereres = renderers;
			List<Texture> textureList = new List<Texture>();
			foreach(Renderer r in rendereres){
				// Takes the main texture of each filtered renderer's first material and keeps each
				// texture once.
				if(textureList.Contains(r.sharedMaterial.mainTexture))
					continue;
				
				textureList.Add(r.sharedMaterial.mainTexture);
			}

			return textureList.ToArray();
		}
	}
}
