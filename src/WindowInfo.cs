using UnityEngine;
//窗口类
public class WindowInfo : MonoBehaviour
{
    public WindowType windowType;
    public OpenAnimType animType;   //开启动画类型
    /// <summary>
    /// Defaults to 0.3; a value serialized on the component in the inspector overrides it.
    /// </summary>
    public float animTime = 0.3f;   //动画时间
    public bool closeOnEmpty;  //点击空白关闭
    public bool mask;           //是否遮罩
    public Vector3 defaultPos = Vector3.zero;   //初始位置
    public Vector3 openPos = Vector3.zero; //开启坐标   
    public int group;             //所属分组
}
